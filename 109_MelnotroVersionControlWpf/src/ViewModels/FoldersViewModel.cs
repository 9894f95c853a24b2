/*
 * Shows the folders of the current project, of a free document's directory, or of the SVNDB
 * library as a tree, and supports creating, deleting, renaming, copying and pasting folders.
 * Setting CurrentProjectFullPath or FreeDocument clears the other one and calls Refresh, which
 * rebuilds Folders from the folder service. Only one level below each root is loaded, and a
 * PreviewFolderModel is added wherever more subfolders exist; GetFolder fills in such a node
 * later. Each node's FolderRenaming event is hooked in InitializeFolders and unhooked in
 * ClearFolders, and the InRefresh flag stops RefreshDirectoryTree from re-entering itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.CopyPaste;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Models.CopyPaste;
using RT_ClientServerInterface;
using Melnotro.VersionControl.Wpf.Properties;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using Melnotro.VersionControl.Contracts.Interfaces.Tree;

// ReSharper disable ReturnTypeCanBeNotNullable

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    /// <summary>
    /// Acts as the folder pane's view model and also receives workspace notifications and status
    /// updates for the files in the tree.
    /// </summary>
    public class FoldersViewModel : NotifyPropertyChangedBase, IFoldersViewModel, IRefreshingViewModel, ISVNDBLibDocumentViewModel,
        IFilesInProjectViewModel, INotificationHandler, IContextMenuHandler, IFocusableViewModel
    {
        private const string ShowTreeAsPopupMenuKey = "MNStorageExplorer_FolderMenu";
        private const string NewFolderDefaultName = "New Folder";
        /// <summary>
        /// Compared with IDocumentNotification.GetCode in HandleNotification: this code sets the
        /// current project from the notified document.
        /// </summary>
        private const int FileOpenNotificationCode = 4;
        /// <summary>
        /// Compared in HandleNotification: this code triggers a full Refresh.
        /// </summary>
        private const int ProjectCompileNotificationCode = 9;
        private readonly IClient client;
        private readonly IDXPWorkSpace workSpace;
        private readonly IVcsFolderService vcsFolderService;
        private readonly IVcsProjectService vcsProjectService;
        private readonly IFileSystemService fileSystemService;
        private readonly IUIService uiService;
        private readonly IVcsBackgroundService backgroundService;
        private readonly ICopyPasteService copyPasteService;
        private FolderModel selectedFolder;
        private FolderModel focusedFolder;
        /// <summary>
        /// Set by Refresh and RefreshDirectoryTree for the length of a rebuild;
        /// RefreshDirectoryTree returns at once while it is true.
        /// </summary>
        private bool inRefresh;
        private bool documentIsSvndbLibRelated;
        /// <summary>
        /// Replaced as a whole by Refresh, so code that keeps a reference to the old collection
        /// stops seeing later updates.
        /// </summary>
        private ObservableItemsCollection<FolderModel> folders = new ObservableItemsCollection<FolderModel>();
        private ObservableItemsCollection<FolderModel> selectedFolders = new ObservableItemsCollection<FolderModel>();
        private string columnFoldersCaption;
        private string currentProjectFullPath;
        /// <summary>
        /// Passed inverted as the include-all argument of GetFolders when existing nodes are
        /// re-synced.
        /// </summary>
        private bool hideProjectFilesNotInProject;
        /// <summary>
        /// Holds a value only while no project path is set; when it is rooted, the tree has a
        /// single root, the document's directory.
        /// </summary>
        private string freeDocument;
        private bool isInEditMode;
        private bool isFocused;

        private string caption = Resources.FoldersCaption;
        private string focusedFolderPath;

        public FoldersViewModel(IDXPWorkSpace workSpace, IVcsFolderService vcsFolderService, IVcsProjectService vcsProjectService,
            IVcsFileService vcsFileService, IFileSystemService fileSystemService, IUIService uiService, IVcsBackgroundService backgroundService,
            ICopyPasteService copyPasteService, IClient client)
        {
            this.client = client;

            this.workSpace = workSpace;
            this.vcsFolderService = vcsFolderService;

            this.vcsProjectService = vcsProjectService;
            this.fileSystemService = fileSystemService;
            this.uiService = uiService;
            this.backgroundService = backgroundService;
            this.copyPasteService = copyPasteService;

            // Lazy expansion is only offered in project or library mode; it is disabled while a
            // free document is shown.
            GetFoldersCommand = new RelayCommand<object>(GetFolder,
                _ => string.IsNullOrEmpty(FreeDocument));
            DeleteFolderCommand = new RelayCommand<object>(_ => DeleteFolder(), 
                _ => CanDeleteFolder());
            RefreshDirectoryTreeCommand = new RelayCommand<object>(_ => RefreshDirectoryTree());
            CopyCommand = new RelayCommand<object>(_ => CopyFolders());
            // Enabled only while the copy service holds at least one item.
            PasteCommand = new RelayCommand<object>(_ => Paste(), _ => copyPasteService.GetCopyPasteList().Any());
            // Enters edit mode only once; it stays disabled until editing is cancelled or the
            // selection changes.
            RenameFolderCommand = new RelayCommand<object>(_ => IsInEditMode = true, _ => CanRenameFolder() && !IsInEditMode);
            // Leaves edit mode and restores the selected node's name to its value before editing.
            CancelEditCommand = new RelayCommand<object>(_ => { IsInEditMode = false; SelectedFolder?.RevertFolderName(); }, _ => IsInEditMode);
        }

        /// <summary>
        /// Occurs when <see cref="SelectedFolder"/> changed
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<FolderModel>> SelectedFolderChanged;

        public bool IsFocused
        {
            get { return isFocused; }
            set { Set(ref isFocused, value); }
        }

        /// <summary>
        /// Gets or sets hide project files flag, that don't include in project
        /// </summary>
        public bool HideProjectFilesNotInProject
        {
            get { return hideProjectFilesNotInProject; }
            set
            {
                // The tree is re-synced only when Set reports an actual change, so assigning the
                // same value does nothing.
                if (Set(ref hideProjectFilesNotInProject, value))
                {
                    RefreshDirectoryTree();
                }
            }
        }

        /// <summary>
        /// Gets or sets project files folders top level collection
        /// </summary>
        public ObservableItemsCollection<FolderModel> Folders
        {
            get { return folders; }
            set { Set(ref folders, value); }
        }

        /// <summary>
        /// Gets or sets project files selected folders collection
        /// </summary>
        public ObservableItemsCollection<FolderModel> SelectedFolders
        {
            get { return selectedFolders; }
            set { Set(ref selectedFolders, value); }
        }

        /// <summary>
        /// Gets or sets selected folder
        /// </summary>
        public FolderModel SelectedFolder
        {
            get { return selectedFolder; }
            set
            {
                FolderModel oldValue = selectedFolder;
                // Listeners get both the old and the new folder, and any pending inline rename
                // ends as soon as the selection moves.
                if (Set(ref selectedFolder, value))
                {
                    SelectedFolderChanged?.Invoke(this, new ValueChangedEventArgs<FolderModel>(oldValue, value));
                    // Edit state should be canceled when selected folder changed
                    IsInEditMode = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the folder with current focus
        /// </summary>
        public FolderModel FocusedFolder
        {
            get { return focusedFolder; }
            set
            {
                Set(ref focusedFolder, value);
            }
        }

        /// <summary>
        /// Gets or sets flag, that folder tree in refresh
        /// </summary>
        public bool InRefresh
        {
            get { return inRefresh; }
            set { Set(ref inRefresh, value); }
        }

        /// <summary>
        /// Always reports false, and assignments are ignored.
        /// </summary>
        public bool IsLoading
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Gets or sets flag, that document is SVNDB lib related
        /// </summary>
        public bool DocumentIsSVNDBLibRelated
        {
            get { return documentIsSvndbLibRelated; }
            set
            {
                Set(ref documentIsSvndbLibRelated, value);
            }
        }
        
        /// <summary>
        /// Gets projects/documents folders caption
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set { Set(ref caption, value); }
        }

        /// <summary>
        /// Gets or sets project files folders column header caption
        /// </summary>
        public string ColumnFoldersCaption
        {
            get { return columnFoldersCaption; }
            set { Set(ref columnFoldersCaption, value); }
        }

        /// <summary>
        /// Gets or sets full path to current project
        /// </summary>
        public string CurrentProjectFullPath
        {
            get { return currentProjectFullPath; }
            set
            {
                // A non-empty project path clears FreeDocument. If that changes FreeDocument, its
                // setter also calls Refresh, so the tree can be rebuilt twice for one assignment.
                if (Set(ref currentProjectFullPath, value))
                {
                    if (!string.IsNullOrEmpty(currentProjectFullPath))
                    {
                        FreeDocument = string.Empty;
                    }

                    Refresh();
                }
            }
        }

        /// <summary>
        /// Gets or sets path to free document
        /// </summary>
        public string FreeDocument
        {
            get { return freeDocument; }
            set
            {
                // Mirrors CurrentProjectFullPath: a non-empty document clears the project path,
                // then the tree is rebuilt.
                if (Set(ref freeDocument, value))
                {
                    if (!string.IsNullOrEmpty(freeDocument))
                    {
                        CurrentProjectFullPath = string.Empty;
                    }

                    Refresh();
                }
            }
        }

        /// <summary>
        /// Gets or sets flag, that node in edit mode
        /// </summary>
        public bool IsInEditMode
        {
            get { return isInEditMode; }
            set { Set(ref isInEditMode, value); }
        }

        /// <summary>
        /// Gets or sets path to focused folder
        /// </summary>
        public string FocusedFolderPath
        {
            get { return focusedFolderPath; }
            set
            {
                // Refresh itself assigns this property when it is empty, so this setter can run
                // inside a refresh.
                if (Set(ref focusedFolderPath, value))
                {
                    FolderModel selectedFolderModel = FindSelectedFolder(Folders);

                    // Folder is not found or not loaded yet, reload folder structure
                    if (selectedFolderModel == null || selectedFolderModel is IPreviewTreeItem)
                    {
                        Refresh();
                        SelectedFolder = FindSelectedFolder(Folders);
                        return;
                    }

                    SelectedFolder = selectedFolderModel;
                }
            }
        }

        /// <summary>
        /// Requires a selected folder, whose Path is read without a null check. It then creates the
        /// first free name among "New Folder", "New Folder (1)", "New Folder (2)" and so on.
        /// </summary>
        public void CreateSubFolder()
        {
            var parentFolder = SelectedFolder;

            var counter = 1;
            var folderName = NewFolderDefaultName;
            var newFolderPath = Path.Combine(parentFolder.Path, folderName);

            // Example: if "New Folder" and "New Folder (1)" exist, the loop tries "New Folder (1)"
            // and then "New Folder (2)", which it keeps.
            while (fileSystemService.IsDirectoryExists(newFolderPath))
            {
                newFolderPath = Path.Combine(parentFolder.Path, $"{folderName} ({counter++})");
            }

            // Uses the path returned by the service for the lookup below, not the one built here.
            newFolderPath = fileSystemService.CreateDirectory(newFolderPath);

            // Inserts the new directory into the selected node's children; the lookup below
            // depends on it. If a refresh is already running, this call does nothing, the new
            // folder is not found, and edit mode is not entered.
            RefreshDirectoryTree();

            var newFolder = SelectedFolder?.Folders.FirstOrDefault(f => f.Path == newFolderPath);
            if (newFolder != null)
            {
                SelectedFolders.Clear();
                SelectedFolders.Add(newFolder);
                SelectedFolder = newFolder;
                FocusedFolder = newFolder;
                // Starts the inline rename right away so the user can replace the default name.
                IsInEditMode = true;
            }
        }

        /// <summary>
        /// Asks for confirmation of the selected folder. If the directory is already gone, it
        /// returns without refreshing.
        /// </summary>
        public void DeleteFolder()
        {
            var folder = SelectedFolder;
            if (!fileSystemService.IsDirectoryExists(folder.Path))
            {
                return;
            }

            if (uiService.GetUserOKCancelConfirmation(Resources.StorageExplorer_DeleteFolder + " " + folder.Path))
            {
                // Every file under the folder, searched recursively, is first removed from the
                // project that owns it, so the project does not keep entries for deleted files.
                var files = fileSystemService.GetFiles(folder.Path, true);
                foreach (var file in files)
                {
                    // Only the IDMDocument::DM_RemoveSourceDocument() method will allow you to remove 
                    // a document from the Project, if it is still OK to do so.
                    IDXPDocument document = workSpace.DM_GetDocumentFromPath(file);
                    if (document != null)
                    {
                        var project = document.DM_Project();
                        project?.DM_RemoveSourceDocument(file);
                    }
                }
                fileSystemService.DeleteFolder(folder.Path, true);
                // Drops the background service's cached tree for the removed path.
                backgroundService.InvalidateDirectoryTree(folder.Path, "");
            }
            // Runs whether the user confirmed or cancelled.
            RefreshDirectoryTree();
        }

        /// <summary>
        /// The finally block re-hooks the rename handlers and clears InRefresh even after the early
        /// returns below.
        /// </summary>
        public void Refresh(bool forced = false)
        {
            InRefresh = true;
            try
            {
                // A project path that is not rooted stops the refresh, and Folders is left
                // unchanged.
                if (!string.IsNullOrWhiteSpace(CurrentProjectFullPath) && !Path.IsPathRooted(CurrentProjectFullPath))
                {
                    return;
                }

                ColumnFoldersCaption = Resources.FoldersCaption;

                if (string.IsNullOrEmpty(FreeDocument))
                {
                    // In project mode the tree is emptied when there is no project path, its
                    // directory is missing, or the workspace does not know the project. Library
                    // mode skips these checks.
                    if (!DocumentIsSVNDBLibRelated &&
                        (string.IsNullOrWhiteSpace(CurrentProjectFullPath) ||
                         !fileSystemService.IsDirectoryExists(Path.GetDirectoryName(CurrentProjectFullPath)) ||
                         workSpace.DM_GetProjectFromPath(CurrentProjectFullPath) == null))
                    {
                        ClearFolders(Folders);
                        Caption = Resources.FoldersCaption;
                        return;
                    }

                    Caption = Path.GetFileName(CurrentProjectFullPath);
                    Folders = DocumentIsSVNDBLibRelated
                        ? vcsFolderService.GetSvnDbLibTopLevelFolders()
                        : vcsFolderService.GetTopLevelFolders(CurrentProjectFullPath, FocusedFolderPath);
                    // Only roots that come back with no children are filled with one level of
                    // subfolders.
                    foreach (var folder in Folders)
                    {
                        if (folder.Folders.Count == 0)
                        {
                            foreach (var subFolder in vcsFolderService.GetFolders(folder.Path, true))
                            {
                                folder.Folders.Add(subFolder);
                                // A placeholder child lets the tree show an expander without
                                // loading the deeper level. GetFolder replaces it on expansion.
                                if (vcsFolderService.HasSubfolders(subFolder.Path, true))
                                {
                                    subFolder.Folders.Add(new PreviewFolderModel() as FolderModel);
                                }
                            }
                        }
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FreeDocument) && Path.IsPathRooted(FreeDocument))
                {
                    Folders = new ObservableItemsCollection<FolderModel>
                    {
                        vcsFolderService.CreateFolderModel(Path.GetDirectoryName(FreeDocument), CurrentProjectFullPath)
                    };
                }

                if (string.IsNullOrEmpty(FocusedFolderPath))
                {
                    // With no focus yet, the first root becomes the focus; on an empty tree it is
                    // set to null.
                    FocusedFolderPath = Folders.FirstOrDefault()?.Path;
                }

                if (!string.IsNullOrEmpty(FocusedFolderPath))
                {
                    SelectedFolder = FindSelectedFolder(Folders);
                }
            }
            finally
            {
                InitializeFolders(Folders);
                InRefresh = false;
            }
        }

        /// <summary>
        /// Walks down the tree along FocusedFolderPath. Example: with roots [C:\P] and focus
        /// C:\P\Src\Lib, C:\P matches as a prefix, so the search goes into its children, then into
        /// Src. If Lib is not loaded, the first item at that level is returned, and the
        /// FocusedFolderPath setter refreshes when that item is a preview item.
        /// </summary>
        private FolderModel FindSelectedFolder(ObservableItemsCollection<FolderModel> folders)
        {
            foreach (FolderModel folder in folders)
            {
                if (FileHelpers.IsSameFolder(folder.Path, FocusedFolderPath))
                {
                    return folder;
                }

                // The trailing separator keeps C:\P from matching a sibling such as C:\Proj; the
                // comparison ignores case.
                if (FocusedFolderPath.StartsWith(folder.Path + Path.DirectorySeparatorChar,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return FindSelectedFolder(folder.Folders);
                }
            }

            // With no match at this level, the first item is returned, or null if the level is
            // empty.
            return folders.FirstOrDefault();
        }

        /// <summary>
        /// Updates the status of nodes whose path equals a changed file name; names that are not in
        /// the tree are skipped.
        /// </summary>
        public void StatusChanged(string[] fileNames)
        {
            foreach (var fileName in fileNames)
            {
                var node = FindGridNode(Folders, fileName);
                if (node == null)
                {
                    continue;
                }

                // The folder model is updated again after the status change, so any derived
                // display state follows it.
                node.Status = vcsProjectService.GetFileStatusStringInCurrentProject(fileName);
                vcsFolderService.UpdateFolderModel(node, currentProjectFullPath);
            }
        }

        /// <summary>
        /// Same lookup as StatusChanged, but only the repository location is refreshed.
        /// </summary>
        public void LocationInRepositoryChanged(string[] fileNames)
        {
            foreach (var fileName in fileNames)
            {
                var node = FindGridNode(Folders, fileName);
                if (node == null)
                {
                    continue;
                }

                node.LocationInRepository = vcsProjectService.GetLocationInRepositoryInCurrentProject(fileName);
            }
        }

        public ICommand GetFoldersCommand { get; }
        
        public ICommand DeleteFolderCommand { get; }
        
        public ICommand RefreshDirectoryTreeCommand { get; }

        public ICommand CopyCommand { get; }

        public ICommand PasteCommand { get; }

        public ICommand RenameFolderCommand { get; }

        public ICommand CancelEditCommand { get; }

        public void HandleNotification([In, MarshalAs(UnmanagedType.Interface)] INotification argNotification)
        {
            // A notification that is not a document notification gives a null code and matches no
            // case.
            switch (((argNotification as IDocumentNotification)?.GetCode()))
            {
                case FileOpenNotificationCode:
                    // Assigning the path triggers Refresh through the property setter. A
                    // notification without a server document sets the path to null.
                    CurrentProjectFullPath = ((argNotification as IDocumentNotification)?.GetServerDocument())?.GetFileName();
                    break;
                case ProjectCompileNotificationCode:
                    Refresh();
                    break;
            }
        }

        /// <summary>
        /// Depth-first search by exact, case-sensitive string equality, unlike GetFolder, which
        /// uses FileHelpers.IsSameFolder.
        /// </summary>
        private FolderModel FindGridNode(IEnumerable<FolderModel> localFolders, string fileName)
        {
            foreach (var folder in localFolders)
            {
                if (folder.Path == fileName)
                {
                    return folder;
                }

                var node = FindGridNode(folder.Folders, fileName);
                if (node != null)
                {
                    return node;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Lazily expands the selected node. It loads only when every existing child has a blank
        /// Path, so a node whose children are already loaded is left untouched.
        /// </summary>
        private void GetFolder(object commandParameter)
        {
            if (SelectedFolder == null)
            {
                return;
            }

            if (!SelectedFolder.Folders.All(f => string.IsNullOrWhiteSpace(f.Path)))
            {
                return;
            }

            // Removes the current children and unhooks their rename handlers before the real
            // subfolders are added.
            ClearFolders(SelectedFolder.Folders);

            foreach (FolderModel folder in vcsFolderService.GetFolders(SelectedFolder.Path, true))
            {
                SelectedFolder.Folders.Add(folder);
                ClearFolders(folder.Folders);
                if (vcsFolderService.HasSubfolders(folder.Path, true))
                {
                    // Adds a placeholder to each child that has subfolders of its own, so the next
                    // level can be expanded the same way.
                    folder.Folders.Add(new PreviewFolderModel());
                }
            }

            // Hooks rename handling on the newly added nodes.
            InitializeFolders(SelectedFolder.Folders);
        }

        /// <summary>
        /// Unhooks rename handlers across the whole tree before emptying the root collection.
        /// </summary>
        public void ClearFolders()
        {
            foreach (var folder in Folders)
            {
                folder.FolderRenaming -= OnFolderRenaming;
                ClearFolders(folder.Folders);
            }

            folders.Clear();
        }

        /// <summary>
        /// Renames the directory on disk when a node's name is edited. The node is found by its old
        /// path, and afterwards the paths of all its descendants are rewritten.
        /// </summary>
        private void OnFolderRenaming(object sender, ValueChangedEventArgs<string> e)
        {
            var folder = GetFolder(Folders, e.OldValue);
            try
            {
                // A target that already exists is rejected with an error, and the node's name is
                // reverted.
                if (ValidateFolder(e.NewValue))
                {
                    vcsFolderService.RenameFolder(e.OldValue, e.NewValue);
                    folder.FolderRenamed(System.IO.Path.GetFileName(e.NewValue));
                    UpdateRootPath(folder.Folders, e.OldValue, e.NewValue);
                }
                else
                {
                    folder?.RevertFolderName();
                }
            }
            catch (Exception ex)
            {
                // Any failure of the rename service is shown to the user, and the displayed name
                // is rolled back.
                uiService.ShowError(ex.Message, "Error");
                folder?.RevertFolderName();
            }
        }

        private bool ValidateFolder(string filePath)
        {
            if (fileSystemService.IsDirectoryExists(filePath))
            {
                uiService.ShowError(string.Format(Resources.FolderAlreadyExists, filePath), "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the handler before adding it, so repeated passes over the same nodes never leave
        /// more than one subscription.
        /// </summary>
        private void InitializeFolders(IList<FolderModel> folders)
        {
            foreach (var folder in folders)
            {
                folder.FolderRenaming -= OnFolderRenaming;
                folder.FolderRenaming += OnFolderRenaming;
                InitializeFolders(folder.Folders);
            }
        }

        /// <summary>
        /// Depth-first search that compares paths with FileHelpers.IsSameFolder; it returns null
        /// when nothing matches.
        /// </summary>
        private FolderModel GetFolder(IList<FolderModel> folders, string filePath)
        {
            foreach (var itemNode in folders)
            {
                if (FileHelpers.IsSameFolder(itemNode.Path, filePath))
                {
                    return itemNode;
                }

                var result = GetFolder(itemNode.Folders, filePath);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Re-bases descendants after a rename. Example: old C:\P\A and new C:\P\B turn child
        /// C:\P\A\X into C:\P\B\X.
        /// </summary>
        private void UpdateRootPath(IList<FolderModel> folders, string oldPath, string newPath)
        {
            foreach (var folder in folders)
            {
                if (!string.IsNullOrEmpty(folder.Path) && folder.Path.StartsWith(oldPath, StringComparison.OrdinalIgnoreCase))
                {
                    // The prefix match ignores case; only the leading old prefix is swapped and the
                    // rest of the stored path keeps its case.
                    folder.Path = newPath + folder.Path.Substring(oldPath.Length);
                }

                UpdateRootPath(folder.Folders, oldPath, newPath);
            }
        }

        /// <summary>
        /// Works like the public ClearFolders but on any subtree: it unhooks handlers recursively,
        /// then empties the list.
        /// </summary>
        private void ClearFolders(IList<FolderModel> folders)
        {
            foreach (var folder in folders)
            {
                folder.FolderRenaming -= OnFolderRenaming;
                ClearFolders(folder.Folders);
            }

            folders.Clear();
        }

        /// <summary>
        /// Deletion needs a selection and is not allowed in edit mode or on project folders. The
        /// first root can be deleted only in library mode.
        /// </summary>
        public bool CanDeleteFolder()
        {
            if (SelectedFolder != null)
            {
                if (DocumentIsSVNDBLibRelated || SelectedFolder != Folders.FirstOrDefault())
                {
                    if (!IsInEditMode)
                    {
                        return !vcsProjectService.IsProjectFolder(SelectedFolder.Path);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A call that arrives during another refresh is dropped.
        /// </summary>
        public void RefreshDirectoryTree()
        {
            if (InRefresh)
            {
                return;
            }

            InRefresh = true;
            try
            {
                foreach (var folder in Folders)
                {
                    RefreshDirectoryTree(folder);
                }
            }
            finally
            {
                InRefresh = false;
            }
        }

        public FolderModel GetFolderByPath(string folderPath)
        {
            return GetFolder(Folders, folderPath);
        }

        /// <summary>
        /// Syncs one node's children with the service without rebuilding the tree. Only nodes with
        /// a non-empty Folder value have their children synced.
        /// </summary>
        private void RefreshDirectoryTree(FolderModel folder)
        {
            vcsFolderService.UpdateFolderModel(folder, CurrentProjectFullPath);

            if (!string.IsNullOrEmpty(folder.Folder))
            {
                IList<FolderModel> folders = vcsFolderService.GetFolders(folder.Path, !HideProjectFilesNotInProject);

                foreach (var subFolder in folders)
                {
                    // An existing child is descended into only when it has a loaded child with a
                    // non-empty Folder. If the disk no longer shows subfolders for it, its
                    // children are cleared.
                    FolderModel folderToRefresh = folder.Folders.FirstOrDefault(f => f.Path == subFolder.Path);
                    if (folderToRefresh != null)
                    {
                        if (folderToRefresh.Folders.Any(f => !string.IsNullOrEmpty(f.Folder)))
                        {
                            if (vcsFolderService.HasSubfolders(subFolder.Path, true))
                            {
                                RefreshDirectoryTree(folderToRefresh);
                            }
                            else
                            {
                                ClearFolders(folderToRefresh.Folders);
                            }
                        }

                        continue;
                    }
                    // Finds where the new child goes in sorted order. Example: existing [Alpha,
                    // Gamma] plus Beta gives [Alpha, Beta, Gamma], so Beta is inserted at index 1.
                    // Union also removes duplicates.
                    var subfoldersList = folder.Folders.Select(f => f.Folder).Union(new List<string> { subFolder.Folder });
                    var result = subfoldersList.OrderBy(f => f).Select((f, i) => new { Folder = f, i });
                    folder.Folders.Insert(result.First(f => f.Folder == subFolder.Folder).i, subFolder);
                    subFolder.FolderRenaming += OnFolderRenaming;
                }

                // Children the service no longer reports are unhooked and removed; ToList avoids
                // changing the collection while it is being enumerated.
                foreach (FolderModel f in folder.Folders.Where(f => folders.All(sf => !FileHelpers.IsSameFolder(sf.Folder, f.Folder))).ToList())
                {
                    f.FolderRenaming -= OnFolderRenaming;
                    folder.Folders.Remove(f);
                }

                folder.Folders.ToList().ForEach(f => vcsFolderService.UpdateFolderModel(f, currentProjectFullPath));

                // An empty property name tells WPF bindings that every property of this view model
                // may have changed.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Puts every selected folder's path on the copy list.
        /// </summary>
        public void CopyFolders()
        {
            copyPasteService.Copy(SelectedFolders?.Select(f => new FolderCopyPasteItem(f.Path)));
        }

        public bool CanCopyFolders()
        {
            return SelectedFolders?.Any() == true;
        }

        /// <summary>
        /// Returns false when nothing is selected, or when a copied folder's path is a
        /// case-insensitive prefix of the destination. Example: copied C:\P\Src with destination
        /// C:\P\Src\Lib is refused.
        /// </summary>
        public bool Paste()
        {
            var destinationFolder = SelectedFolder?.Path;
            var copiedItems = copyPasteService.GetCopyPasteList();
            if (string.IsNullOrEmpty(destinationFolder) ||
                !copiedItems.All(f => f.ItemType != CopyPasteItemType.Folder ||
                !destinationFolder.StartsWith(f.FullPath, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            copyPasteService.Paste(destinationFolder);

            var selectedFolder = SelectedFolder;
            // Calls the single-node overload directly, so the InRefresh guard of the public method
            // does not apply.
            RefreshDirectoryTree(selectedFolder);

            // Raised with the same old and new folder so that listeners reload the destination's
            // contents after the paste.
            SelectedFolderChanged?.Invoke(this, new ValueChangedEventArgs<FolderModel>(selectedFolder, selectedFolder));

            return true;
        }

        public void ShowContexMenu(object sender, ExecutedRoutedEventArgs e)
        {
            // Shows the host's popup menu registered under the folder menu key.
            client.GetGUIManager().ShowTreeAsPopup(ShowTreeAsPopupMenuKey);
        }

        /// <summary>
        /// Renaming needs a selection, and project folders cannot be renamed.
        /// </summary>
        public bool CanRenameFolder()
        {
            return SelectedFolder != null && !vcsProjectService.IsProjectFolder(SelectedFolder.Path);
        }
    }
}
