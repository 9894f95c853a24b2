using Melnotro.Controls.Wpf;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Server.Core;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Common;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources
{
    public class BrowseSourceLibrariesViewModel : NotifyPropertyChangedBase, IMigrationStage_BrowseViewModel
    {
        internal const string RootName = "<All Libraries>";

        private readonly ILibraryMigratorService migratorService;

        private readonly Func<ILibrarySplittingDialogViewModel> librarySplittingDialogVmFactory;

        private readonly Func<ILibrarySplittingDialogView> librarySplittingDialogViewFactory;

        private DebounceDispatcher libraryChangedEventDebouncer = new DebounceDispatcher();

        public ObservableCollectionEx<SourceLibraryViewModel> Items { get; } = new ObservableCollectionEx<SourceLibraryViewModel>();

        public ObservableCollectionEx<SourceLibraryViewModel> SelectedItems { get; } = new ObservableCollectionEx<SourceLibraryViewModel>();

        public BrowseSourceLibrariesViewModel(ILibraryMigratorService migratorService,
            Func<ILibrarySplittingDialogViewModel> librarySplittingDialogVmFactory,
            Func<ILibrarySplittingDialogView> librarySplittingDialogViewFactory)
        {
            this.migratorService = migratorService;

            this.librarySplittingDialogVmFactory = librarySplittingDialogVmFactory;
            this.librarySplittingDialogViewFactory = librarySplittingDialogViewFactory;

            SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;

            RemoveCommand = new SimpleCommand(RemoveSelected);
            ExcludeCommand = new SimpleCommand(ExcludeSelected);
            IncludeCommand = new SimpleCommand(IncludeSelected);
            OnDragCommand = new RelayCommand<DragEventArgs>(OnDrag);
            OnDropCommand = new RelayCommand<DragEventArgs>(OnDrop);
            SetUpSplittingCommand = new SimpleCommand(SetUpSplitting, CanSetUpSplitting);

            migratorService.ConfigurationImportedEvent += MigratorService_ConfigurationImportedEvent;
        }

        public event EventHandler SelectionChanged;

        public event EventHandler<LibrariesAddRequestEventArgs> LibrariesAddRequest;

        public event EventHandler LibrariesChanged;

        public event EventHandler ConfigurationImported;

        public void AddSources()
        {
            if (CommonHelper.TryToChooseLibrary(CommonHelper.SupportedLibraryFileExtensions.ToArray(), true, string.Empty,
                out string[] libraryPaths))
            {
                AddSources(libraryPaths);
            }
        }

        public void AddSources(string[] libraryPaths)
        {
            // Paths already loaded are dropped with a case-insensitive comparison against the
            // service's file paths. Repeats within libraryPaths itself are kept.
            string[] filteredPathes = libraryPaths.Where(path => migratorService.LibraryList.All(
                lib => !string.Equals(lib.FilePath, path, StringComparison.OrdinalIgnoreCase))
                ).ToArray();

            // Nothing is raised when every path is already loaded or the input is empty.
            if (!filteredPathes.Any())
            {
                return;
            }

            // Libraries are not added here; a listener of LibrariesAddRequest does the adding.
            SendAddLibrariesRequest(filteredPathes);
        }

        //remove
        public ICommand RemoveCommand { get; }

        private void RemoveSelected()
        {
            // Only Original entries are removed; selected root and split entries are ignored. The
            // selection is copied before the loop.
            foreach (SourceLibraryViewModel selectedLibrary in SelectedItems.Where(item => item.Type == SourceLibraryType.Original).ToList())
            {
                migratorService.RemoveLibrary(selectedLibrary.Model);
            }

            // The tree is rebuilt once after all removals, then listeners are told.
            Reload();
            LibrariesChanged?.Invoke(this, EventArgs.Empty);
        }

        //exclude
        public ICommand ExcludeCommand { get; }

        private void ExcludeSelected()
        {
            SetSelectedSkipped(true);
        }

        //include
        public ICommand IncludeCommand { get; }

        private void IncludeSelected()
        {
            SetSelectedSkipped(false);
        }

        private void SetSelectedSkipped(bool state)
        {
            // Only Split entries can be skipped or included. Both the view model flag and the
            // service state are updated so they stay in step.
            foreach (SourceLibraryViewModel item in SelectedItems.Where(item => item.Type == SourceLibraryType.Split).ToList())
            {
                item.IsSkipped = state;
                migratorService.SetSkipLibraryState(item.Model, state);
            }

            LibrariesChanged?.Invoke(this, EventArgs.Empty);
            // SelectionChanged is raised as well, although the selection itself is unchanged.
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        //drag
        public ICommand OnDragCommand { get; }

        private void OnDrag(DragEventArgs args)
        {
            // Data that is not a DataObject leaves the event unhandled and its effects untouched.
            if (!(args.Data is DataObject dataObject))
                return;

            // The effect stays None unless at least one dropped file is a supported library, in
            // which case it becomes Copy.
            args.Effects = DragDropEffects.None;

            if (dataObject.ContainsFileDropList())
            {
                foreach (string file in dataObject.GetFileDropList())
                {
                    if (CommonHelper.IsSupportedLibraryFile(file))
                    {
                        args.Effects = DragDropEffects.Copy;
                        break;
                    }
                }
            }

            args.Handled = true;
        }

        //drop
        public ICommand OnDropCommand { get; }

        private void OnDrop(DragEventArgs args)
        {
            if (!(args.Data is DataObject dataObject))
                return;

            if (dataObject.ContainsFileDropList())
            {
                //Filter dropped files
                string[] filteredFiles = dataObject.GetFileDropList().Cast<string>().
                    Where(path => CommonHelper.IsSupportedLibraryFile(path)).ToArray();

                AddSources(filteredFiles);
            }
        }

        //set up splitting
        public ICommand SetUpSplittingCommand { get; }

        public void SetUpSplitting()
        {
            // Nothing happens unless the server login check passes.
            if (!migratorService.CheckLoginToServer())
            {
                return;
            }

            if (!TryGetLibraryToSplitFromSelection(out SourceLibraryViewModel library))
            {
                return;
            }

            ILibrarySplittingDialogViewModel splittingVm = librarySplittingDialogVmFactory();
            ILibrarySplittingDialogView splittingView = librarySplittingDialogViewFactory();

            splittingView.DataContext = splittingVm;
            splittingVm.Init(splittingView, library.Model, migratorService);

            bool? res = splittingView.ShowDialog();

            // Only an accepted dialog (true) rebuilds the tree; false or null leaves it as it was.
            if (res == true)
            {
                Reload();
                LibrariesChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanSetUpSplitting()
        {
            return TryGetLibraryToSplitFromSelection(out SourceLibraryViewModel library);
        }

        public void Reload()
        {
            //reload the whole item collection with its selected items
            Items.ReplaceAllSuppressChangeEvents(BuildSourceLibraryTree());
            // The previous selection is restored where possible, otherwise the first item is
            // selected.
            TreeSelectionHelper.RestoreOrSelectFirst(SelectedItems, Items);
        }

        public ILibrary[] GetSelectedLibraries()
        {
            List<SourceLibraryViewModel> selectedLibraries = new List<SourceLibraryViewModel>();

            //if root is selected
            SourceLibraryViewModel root = SelectedItems.FirstOrDefault(item => item.Type == SourceLibraryType.All);
            // A selected root overrides everything else in the selection; every library under it
            // is considered, whatever else is selected.
            if (root != null)
            {
                //all children will be migrated
                foreach (var lib in root.Children)
                {
                    if (lib.IsSplitted)
                    {
                        if (lib is CollapsedSourceLibraryViewModel collapsedLib)
                        {
                            // A collapsed entry's own Model is the original library, but it stands
                            // for its one child library, so a bare wrapper holding ChildModel is
                            // added instead.
                            selectedLibraries.Add(new SourceLibraryViewModel() { Model = collapsedLib.ChildModel });
                        }
                        else
                        {
                            selectedLibraries.AddRange(lib.Children);
                        }
                    }
                    else
                    {
                        selectedLibraries.Add(lib);
                    }
                }
            }
            else
            {
                //selected items only will be migrated
                foreach (SourceLibraryViewModel collectionItem in SelectedItems)
                {
                    if (collectionItem is CollapsedSourceLibraryViewModel collapsedLib)
                    {
                        // Same substitution as for the root case: a selected collapsed entry
                        // yields its child library, not the original.
                        selectedLibraries.Add(new SourceLibraryViewModel() { Model = collapsedLib.ChildModel });
                    }
                    else
                    {
                        selectedLibraries.Add(collectionItem);
                    }
                }
            }

            // Split parents and skipped entries are dropped here, so only leaf libraries are
            // returned. With the root selected, a split parent contributes its non-skipped
            // children and never itself.
            return selectedLibraries.Where(lib => !lib.IsSplitted && !lib.IsSkipped).
                Select(lib => lib.Model).ToArray();
        }

        public bool HasOnlyModelLibraries()
        {
            // Items[0] is the root; an empty tree has no libraries and counts as false.
            SourceLibraryViewModel root = Items.FirstOrDefault();
            if (root == null)
            {
                return false;
            }

            foreach (SourceLibraryViewModel lib in root.Children)
            {
                if (lib.IsSplitted)
                {
                    if (lib is CollapsedSourceLibraryViewModel collapsedLib)
                    {
                        if (!collapsedLib.IsChildAModelLibrary)
                        {
                            return false;
                        }
                    }
                    else if (lib.Children.Where(library => !library.IsSkipped).Any(library => !library.IsModelLibrary))
                    {
                        return false;
                    }
                }
                else if (!lib.IsModelLibrary)
                {
                    return false;
                }
            }

            return true;
        }

        private bool TryGetLibraryToSplitFromSelection(out SourceLibraryViewModel library)
        {
            library = null;

            // Splitting applies to exactly one selected item; none or several disables it.
            if (SelectedItems.Count() != 1)
            {
                return false;
            }

            SourceLibraryViewModel selectedLibrary = SelectedItems.First();

            if (selectedLibrary.CanSetUpSplitting)
            {
                library = selectedLibrary;
                return true;
            }

            // A selected split child targets its parent, found among the root's children
            // (Items[0]).
            if (selectedLibrary.Type == SourceLibraryType.Split)
            {
                SourceLibraryViewModel parentLibrary = Items[0].Children.FirstOrDefault(item => item.Children.Contains(selectedLibrary));

                if (parentLibrary.CanSetUpSplitting)
                {
                    library = parentLibrary;
                    return true;
                }
            }

            return false;
        }

        private List<SourceLibraryViewModel> BuildSourceLibraryTree()
        {
            List<SourceLibraryViewModel> outSourceLibraryTree = new List<SourceLibraryViewModel>();

            // With no libraries the tree is empty, without even a root node.
            if (migratorService.LibraryList.Count == 0)
            {
                return outSourceLibraryTree;
            }

            SourceLibraryViewModel root = new SourceLibraryViewModel()
            {
                Title = RootName,
                Type = SourceLibraryType.All
            };
            outSourceLibraryTree.Add(root);

            foreach (ILibrary library in migratorService.LibraryList)
            {
                SourceLibraryViewModel newTarget = CreateSourceLibrary(library);
                root.Children.Add(newTarget);

                // The child count decides the shape. With 0 children the counts come from the
                // library itself. With 1 child the entry is collapsed and shows the child's
                // category and component count. With more, each child is listed as a Split entry
                // and the parent's count is their sum, e.g. children of 3 and 5 components give 8.
                switch (library.ChildLibraryList.Count)
                {
                    case 0:
                        //info should be collected from the library itself
                        newTarget.Count = library.ModelList.Count;
                        SubscribeToLibraryEvents(library);
                        break;
                    case 1:
                        //info should be collected from child library
                        ILibrary single = library.ChildLibraryList[0];
                        newTarget.Title += " - " + single.Category;
                        //model lib and*.IntLib
                        newTarget.Count = single.ComponentList.Count;
                        SubscribeToLibraryEvents(single);
                        break;
                    default:

                        //each child library should be listed separately
                        foreach (ILibrary child in library.ChildLibraryList)
                        {
                            SourceLibraryViewModel childLibraryViewModel = new SourceLibraryViewModel()
                            {
                                Title = child.Category,
                                Type = SourceLibraryType.Split,
                                Model = child,
                                Count = child.ComponentList.Count
                            };
                            newTarget.Children.Add(childLibraryViewModel);

                            newTarget.Count += childLibraryViewModel.Count;
                            SubscribeToLibraryEvents(child);
                        }
                        break;
                }
            }

            // The root count is the sum of the top-level counts, e.g. libraries of 8 and 4 give
            // 12.
            root.Count = root.Children.Sum(lib => lib.Count);

            SourceLibraryViewModel CreateSourceLibrary(ILibrary sourceLibrary)
            {
                // This must agree with case 1 of the switch above: the collapsed type is used
                // exactly when there is one child library.
                if (sourceLibrary.ChildLibraryList.Count == 1)
                {
                    return new CollapsedSourceLibraryViewModel()
                    {
                        Title = sourceLibrary.Name,
                        Type = SourceLibraryType.Original,
                        Model = sourceLibrary
                    };
                }

                return new SourceLibraryViewModel()
                {
                    Title = sourceLibrary.Name,
                    Type = SourceLibraryType.Original,
                    Model = sourceLibrary
                };
            }

            void SubscribeToLibraryEvents(ILibrary sourceLibrary)
            {
                sourceLibrary.SettingsRestoredEvent += Library_ChangedEvent;
                sourceLibrary.ComponentTemplateChangedEvent += Library_ChangedEvent;
                sourceLibrary.ComponentTypeChangedEvent += Library_ChangedEvent;
                sourceLibrary.ComponentParametersChangedEvent += Library_ChangedEvent;
                sourceLibrary.ComponentPartChoicesChangedEvent += Library_ChangedEvent;
                sourceLibrary.EntityIncludedChangedEvent += Library_ChangedEvent;
                sourceLibrary.EntityFolderPathChangedEvent += Library_ChangedEvent;
                sourceLibrary.IncludeDatasheetChangedEvent += Library_ChangedEvent;
            }

            return outSourceLibraryTree;
        }

        private void Library_ChangedEvent(object sender, EventArgs e)
        {
            // One shared debouncer serves every subscribed library, so a burst of change events
            // yields one LibrariesChanged, passing the sender of the last event in the burst.
            libraryChangedEventDebouncer.Debounce(() => LibrariesChanged?.Invoke(sender, EventArgs.Empty), DispatcherPriority.Normal);
        }

        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every change to the selection, including clears, raises SelectionChanged.
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void MigratorService_ConfigurationImportedEvent(object sender, EventArgs e)
        {
            ConfigurationImported?.Invoke(sender, EventArgs.Empty);
        }

        private void SendAddLibrariesRequest(string[] libraryPathes)
        {
            LibrariesAddRequest?.Invoke(this, new LibrariesAddRequestEventArgs() { LibraryPathes = libraryPathes });
        }
    }
}
