/*
 * Coordinates a storage explorer panel. It holds folder, file, address bar and three history child
 * view models, connects their change events to each other, and sends command checks and command
 * runs from the proxy interface to whichever child applies. Host notifications arrive through
 * HandleNotification. While the panel is visible they are applied at once; while it is suspended,
 * VCS file lists and the last document are cached and isRefreshNeeded is set. Refresh later
 * replays those caches on the WPF dispatcher, then re-syncs folders and files or shows a free
 * document. InRefresh, raised while notifications are handled and documents are activated, keeps
 * folder selection changes from starting a nested Refresh.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using static Melnotro.Dxp.Classes.Extensions;
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.CopyPaste;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Helpers;
// using Melnotro.VersionControl.Wpf.Helpers; -- declared nowhere and nothing of it is used
using DxpClient = RT_ClientServerInterface;
using VcsFileNames = RT_VCSFileNames;
using VcsInterfaces = RT_VcsInterfaces;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class StorageManagerViewModel : global::Melnotro.Controls.Wpf.NotifyPropertyChangedBase, IStorageManagerViewModel, DxpClient.INotificationHandler, IStorageManagerCommandProxy
    {
        #region Private fields

        /// <summary>
        /// Process key sent together with ShowStorageManagerCommand to the host's process launcher
        /// in OpenStorageManager.
        /// </summary>
        private const string ProcessKey = "Client:CustomizeResources";
        public const string StorageManagerId = "StorageExplorer";
        /// <summary>
        /// Command text sent by OpenStorageManager; its ID part matches StorageManagerId.
        /// </summary>
        private const string ShowStorageManagerCommand = "Action = Show | ObjectKind = Panel | ID = StorageExplorer";

        private readonly IVcsProjectService vcsProjectService;
        private readonly ICopyPasteService copyPasteService;
        private readonly DxpClient.IClient client;
        private readonly VcsFileNames.IVcsFileNamesFactory fileNamesFactory;
        private readonly DxpClient.IDXPWorkSpace workSpace;
        private readonly IVcsPreferences vcsPreferences;
        private readonly IUIService uiService;
        private readonly ILocalHistoryService localHistoryService;

        private ILocalHistoryViewModel localHistoryViewModel;
        private IRevisionsHistoryViewModel revisionsViewModel;
        private IAddressBarViewModel addressBarViewModel;
        private IFilesViewModel filesViewModel;
        private IFoldersViewModel foldersViewModel;
        private ICombinedHistoryViewModel revisionHistoryViewModel;
        /// <summary>
        /// Starts true; within this class only the IsLoading setter changes it.
        /// </summary>
        private bool isLoading = true;
        private bool inRefresh;
        private bool isVisible;
        /// <summary>
        /// Starts true so the first Refresh does its work without being forced. Refresh clears it.
        /// It is set again when a notification arrives while the panel is suspended, when
        /// preferences are saved, or when a focus change finds no focused document.
        /// </summary>
        private bool isRefreshNeeded = true;
        private bool isClassicView;
        private string focusedDocument;
        /// <summary>
        /// Each of these four caches holds only the latest list for its notification code. A second
        /// notification of the same code while hidden replaces the earlier list rather than merging
        /// with it. Refresh replays each non-null cache and then nulls it.
        /// </summary>
        private string[] cachedVcsStatusChangedFiles;
        private string[] cachedVcsRevisionsChangedFiles;
        private string[] cachedVcsLocationInRepositoryChangedFiles;
        private string[] cachedVcsFilesDeletedFiles;
        /// <summary>
        /// Last document notification received while hidden, except closing notifications and
        /// PICKATASK documents. Refresh activates it only if the reference reports IsAlive.
        /// </summary>
        private DXP.ServerDocumentReference cachedServerDocument;

        #endregion Private fields

        #region Constructor

        /// <summary>
        /// Order matters here: FilesViewModel is assigned before AddressBarViewModel because the
        /// address bar setter writes FilesViewModel.HideProjectFilesNotInProject. The handler is
        /// registered with the client once the files, folders, address bar, local and revisions
        /// views are in place.
        /// </summary>
        public StorageManagerViewModel(
            DxpClient.IClient client,
            DxpClient.IDXPWorkSpace workSpace,
            IFilesViewModel filesViewModel,
            IFoldersViewModel foldersViewModel,
            IAddressBarViewModel addressBarViewModel,
            ILocalHistoryViewModel localHistoryViewModel,
            IRevisionsHistoryViewModel revisionsViewModel,
            ICombinedHistoryViewModel revisionHistoryViewModel,
            IVcsProjectService vcsProjectService,
            VcsFileNames.IVcsFileNamesFactory fileNamesFactory,
            IVcsPreferences vcsPreferences,
            ICopyPasteService copyPasteService,
            IUIService uiService,
            ILocalHistoryService localHistoryService)
        {
            this.client = client;
            this.workSpace = workSpace;
            this.vcsProjectService = vcsProjectService;
            this.fileNamesFactory = fileNamesFactory;
            this.vcsPreferences = vcsPreferences;
            this.copyPasteService = copyPasteService;

            FilesViewModel = filesViewModel;
            FoldersViewModel = foldersViewModel;
            AddressBarViewModel = addressBarViewModel;
            LocalHistoryViewModel = localHistoryViewModel;
            RevisionsHistoryViewModel = revisionsViewModel;
            this.vcsProjectService = vcsProjectService;
            this.client.RegisterNotificationHandler(this);

            this.uiService = uiService;
            this.localHistoryService = localHistoryService;

            // Links the files view to the folders view before any refresh uses them.
            filesViewModel.InitFolders(foldersViewModel);
            // Classic view is the default, so GetActiveCommandProxyHandler routes history commands
            // to LocalHistoryViewModel until this is set to false.
            IsClassicView = true;
            CombinedHistoryViewModel = revisionHistoryViewModel;
        }

        /// <summary>
        /// Selects which history view model serves proxied history commands and ShowAutobackups:
        /// true uses local history, false uses combined history.
        /// </summary>
        public bool IsClassicView
        {
            get
            {
                return isClassicView;
            }

            set
            {
                Set(ref isClassicView, value);
            }
        }
        #endregion View models

        #region Properties

        public IAddressBarViewModel AddressBarViewModel
        {
            get { return addressBarViewModel; }

            // Unsubscribes the old instance, and subscribes the new one only when Set reports a
            // change. It then always copies the hide flag into FilesViewModel, so both
            // FilesViewModel and the new value must be non-null.
            set
            {
                if (addressBarViewModel != null && addressBarViewModel != value)
                {
                    addressBarViewModel.HideProjectFilesNotInProjectChanged -= OnAddressBarViewModelHideProjectFilesNotInProjectChanged;
                }

                if (Set(ref addressBarViewModel, value) && value != null)
                {
                    addressBarViewModel.HideProjectFilesNotInProjectChanged += OnAddressBarViewModelHideProjectFilesNotInProjectChanged;
                }

                FilesViewModel.HideProjectFilesNotInProject = addressBarViewModel.HideProjectFilesNotInProject;
            }
        }

        public IFoldersViewModel FoldersViewModel
        {
            get { return foldersViewModel; }

            // Same swap pattern as the address bar. A null value is accepted and leaves no
            // subscription.
            set
            {
                if (foldersViewModel != null && foldersViewModel != value)
                {
                    foldersViewModel.SelectedFolderChanged -= OnFoldersViewModelSelectedFolderChanged;
                }

                if (Set(ref foldersViewModel, value) && value != null)
                {
                    foldersViewModel.SelectedFolderChanged += OnFoldersViewModelSelectedFolderChanged;
                }
            }
        }

        public IFilesViewModel FilesViewModel
        {
            get { return filesViewModel; }

            // Subscribes whenever Set reports a change, so the value assigned must be non-null.
            set
            {
                if (filesViewModel != null && filesViewModel != value)
                {
                    filesViewModel.SelectedFileChanged -= OnFilesViewModelSelectedFileChanged;
                }

                if (Set(ref filesViewModel, value))
                {
                    filesViewModel.SelectedFileChanged += OnFilesViewModelSelectedFileChanged;
                }
            }
        }

        public ILocalHistoryViewModel LocalHistoryViewModel
        {
            get { return localHistoryViewModel; }
            set { Set(ref localHistoryViewModel, value); }
        }

        public IRevisionsHistoryViewModel RevisionsHistoryViewModel
        {
            get { return revisionsViewModel; }
            set { Set(ref revisionsViewModel, value); }
        }

        public ICombinedHistoryViewModel CombinedHistoryViewModel
        {
            get { return revisionHistoryViewModel; }
            set { Set(ref revisionHistoryViewModel, value); }
        }

        /// <summary>
        /// True while a refresh, notification or document activation runs.
        /// OnFoldersViewModelSelectedFolderChanged reads it to avoid calling Refresh from inside
        /// one.
        /// </summary>
        public bool InRefresh
        {
            get
            {
                return inRefresh;
            }

            set
            {
                Set(ref inRefresh, value);
            }
        }

        /// <summary>
        /// Full path of the document currently shown. It is compared with IsSameFile to skip
        /// activating the same document twice and is emptied when that document closes. An empty
        /// value makes DOC_FOCUSED request a full refresh instead of an activation.
        /// </summary>
        public string FocusedDocument
        {
            get { return focusedDocument; }
            set { Set(ref focusedDocument, value); }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { Set(ref isVisible, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns early unless a refresh is pending or forced; InRefresh is still raised and
        /// lowered around that check. The pending flag is cleared before dispatching, so if
        /// Application.Current or its dispatcher is null, nothing runs and the pending work is
        /// dropped.
        /// </summary>
        public void Refresh(bool forced = false)
        {
            InRefresh = true;
            try
            {
                if (!isRefreshNeeded && !forced)
                {
                    return;
                }

                isRefreshNeeded = false;

                // Invoke is synchronous: the UI thread finishes the whole replay before InRefresh
                // is lowered.
                Application.Current?.Dispatcher?.Invoke(delegate
                {
                    // Paired with EndUpdate in the finally block so the bracket closes even if a
                    // replay throws.
                    FilesViewModel.BeginUpdate();
                    try
                    {
                        // Replay order is: cached document, then status, revision, repository
                        // location, and deleted lists.
                        if (cachedServerDocument != null && cachedServerDocument.IsAlive)
                        {
                            ActivateProjectDocument(cachedServerDocument.Document);
                            cachedServerDocument = null;
                        }

                        if (cachedVcsStatusChangedFiles != null)
                        {
                            NotifyStatusChanges(cachedVcsStatusChangedFiles);
                            cachedVcsStatusChangedFiles = null;
                        }

                        if (cachedVcsRevisionsChangedFiles != null)
                        {
                            NotifyRevisionChanged(cachedVcsRevisionsChangedFiles);
                            cachedVcsRevisionsChangedFiles = null;
                        }

                        if (cachedVcsLocationInRepositoryChangedFiles != null)
                        {
                            NotifyLocationInRepositoryChanged(cachedVcsLocationInRepositoryChangedFiles);
                            cachedVcsLocationInRepositoryChangedFiles = null;
                        }

                        if (cachedVcsFilesDeletedFiles != null)
                        {
                            NotifyFilesDeleted(cachedVcsFilesDeletedFiles);
                            cachedVcsFilesDeletedFiles = null;
                        }

                        // Documents outside any project report the project path "Free Documents",
                        // compared without case. A null focused document yields null, which fails
                        // the comparison and takes the project branch.
                        var doc = workSpace.DM_FocusedDocument();
                        if (string.Equals(doc?.DM_Project()?.DM_ProjectFullPath(), "Free Documents",
                            StringComparison.InvariantCultureIgnoreCase))
                        {
                            ActivateFreeDocument(doc.DM_FullPath(), doc.DM_DocumentKind());
                        }
                        else
                        {
                            // Project branch: rebuild the tree, then copy the project path and
                            // selected folder from folders to files before the files view
                            // refreshes.
                            FoldersViewModel.RefreshDirectoryTree();
                            FilesViewModel.CurrentProjectFullPath = FoldersViewModel.CurrentProjectFullPath;
                            FilesViewModel.CurrentFolderModel = FoldersViewModel.SelectedFolder;
                            FilesViewModel.Refresh();
                        }
                    }
                    finally
                    {
                        FilesViewModel.EndUpdate();
                    }
                });
            }
            finally
            {
                InRefresh = false;
            }
        }
        public bool CanDeleteFolder()
        {
            return FoldersViewModel.CanDeleteFolder();
        }

        public bool CanRenameFolder()
        {
            return FoldersViewModel.CanRenameFolder();
        }

        public bool CanRenameFile()
        {
            return FilesViewModel.CanRenameFiles();
        }

        public void DeleteFolder()
        {
            FoldersViewModel.DeleteFolder();
        }

        /// <summary>
        /// A new folder needs a selected folder to act as its parent.
        /// </summary>
        public bool CanCreateNewFolder()
        {
            return FoldersViewModel.SelectedFolder != null;
        }

        public void CreateNewFolder()
        {
            FoldersViewModel.CreateSubFolder();
        }

        public bool CanCopy()
        {
            return FilesViewModel.CanCopyFiles() || FoldersViewModel.CanCopyFolders();
        }

        /// <summary>
        /// Paste is possible when the copy-paste service lists at least one item, whatever is
        /// selected.
        /// </summary>
        public bool CanPaste()
        {
            return copyPasteService.GetCopyPasteList().Any();
        }

        public void Paste()
        {
            // The file list is refreshed only when the folders view reports that the paste did
            // something.
            if (FoldersViewModel.Paste())
            {
                FilesViewModel.Refresh();
            }
        }

        public void Copy()
        {
            // When both views report focus, files take precedence; when neither does, nothing is
            // copied.
            if (FilesViewModel.IsFocused)
            {
                FilesViewModel.CopyFiles();
            }
            else if (FoldersViewModel.IsFocused)
            {
                FoldersViewModel.CopyFolders();
            }
        }

        public void OpenObjects(StringBuilder args)
        {
            FilesViewModel.OpenObjects(args);
        }

        public VcsInterfaces.IVcsProject GetFocusedVcsProject()
        {
            // The project is resolved from the files view's current folder, not from the focused
            // document.
            return vcsProjectService.GetVcsProjectFromPath(FilesViewModel.CurrentFolder);
        }

        public VcsFileNames.IVcsFileNames GetSelectedObjects()
        {
            var fileNames = FilesViewModel.SelectedFiles.Select(f => f.FullName);
            return fileNamesFactory.CreateFromFileNames(fileNames);
        }

        public VcsFileNames.IVcsFileNames GetSelectedFolders()
        {
            var fileNames = FoldersViewModel.SelectedFolders.Select(f => f.Path);
            return fileNamesFactory.CreateFromFileNames(fileNames);
        }

        /// <summary>
        /// History commands go through GetActiveCommandProxyHandler, so both the check and the run
        /// depend on IsClassicView.
        /// </summary>
        public bool CanCompareHistory()
        {
            return GetActiveCommandProxyHandler().CompareCommand.CanExecute(null);
        }

        public void CompareHistory(bool useCopperCompareMode)
        {
            GetActiveCommandProxyHandler().CompareCommand.Execute(useCopperCompareMode);
        }

        public bool ShowAutobackups
        {
            get { 
                return GetActiveCommandProxyHandler().ShowAutobackups;
                } 
            // The change is detected against the active handler only. When the value differs, it
            // is written to both local and combined views, and each view is refreshed for the
            // first selected file, or null when nothing is selected.
            set
            {
                var currentValue = GetActiveCommandProxyHandler().ShowAutobackups;
                if (currentValue != value)
                {
                    var currentFile = FilesViewModel.SelectedFiles.FirstOrDefault();
                    LocalHistoryViewModel.ShowAutobackups = value;
                    LocalHistoryViewModel.Refresh(currentFile?.FullName);

                    CombinedHistoryViewModel.ShowAutobackups = value;
                    CombinedHistoryViewModel.Refresh(currentFile?.FullName);
                }
            }
        }

        /// <summary>
        /// While this is null, IsPanelVisible returns false, so every notification is cached rather
        /// than applied.
        /// </summary>
        public INotificationVisibilityHandler VisibilityHandler { get; set; }
        public bool IsLoading
        {
            get { return isLoading; }
            set { Set(ref isLoading, value); }
        }

        public bool CanOpenVersion()
        {
            return GetActiveCommandProxyHandler().OpenVersionCommand.CanExecute(null);
        }

        public void OpenVersion()
        {
            GetActiveCommandProxyHandler().OpenVersionCommand.Execute(null);
        }

        public bool CanLocalRevert()
        {
            return GetActiveCommandProxyHandler().LocalRevertCommand.CanExecute(null);
        }

        public void LocalRevert()
        {
            GetActiveCommandProxyHandler().LocalRevertCommand.Execute(null);
        }

        public bool CanDeleteVersion()
        {
            return GetActiveCommandProxyHandler().DeleteVersionCommand.CanExecute(null);
        }

        public void DeleteVersion()
        {
            GetActiveCommandProxyHandler().DeleteVersionCommand.Execute(null);
        }

        public bool CanLabelVersion()
        {
            return GetActiveCommandProxyHandler().LabelVersionCommand.CanExecute(null);
        }

        public void LabelVersion()
        {
            GetActiveCommandProxyHandler().LabelVersionCommand.Execute(null);
        }

        /// <summary>
        /// A plain compare is always visible. Copper compare is visible only when the revisions
        /// view's current file has the host document kind "PCB", compared with case.
        /// </summary>
        public bool CompareRevisionsCommandVisible(bool useCopperCompareMode)
        {
            return !useCopperCompareMode || IsPcbCopperCompareApplicable(RevisionsHistoryViewModel.CurrentFileName);
        }

        public bool CompareHistoryCommandVisible(bool useCopperCompareMode)
        {
            return !useCopperCompareMode || IsPcbCopperCompareApplicable(LocalHistoryViewModel.CurrentFileName);
        }

        /// <summary>
        /// Revision commands go straight to revisionsViewModel whatever IsClassicView is.
        /// </summary>
        public bool CanCompareRevisions()
        {
            return revisionsViewModel.CompareCommand.CanExecute(null);
        }

        public void CompareRevisions(bool useCopperCompareMode)
        {
            revisionsViewModel.CompareCommand.Execute(useCopperCompareMode);
        }

        public bool CanOpenRevision()
        {
            return revisionsViewModel.OpenRevisionCommand.CanExecute(null);
        }

        public void OpenRevision()
        {
            revisionsViewModel.OpenRevisionCommand.Execute(null);
        }

        public bool CanPurgeHistory()
        {
            // False when SelectedFiles is null or empty.
            return FilesViewModel.SelectedFiles?.Any() == true;
        }

        public void PurgeHistory()
        {
            if (CanPurgeHistory())
            {
                // Null confirmation data ends the purge without touching history.
                var purgeParams = uiService.GetPurgeHistoryConfirmationData();
                if (purgeParams == null)
                {
                    return;
                }

                // After a successful purge only the local history view is refreshed, for the first
                // selected file.
                if (localHistoryService.TryPurgeHistory(FilesViewModel.SelectedFiles.Select(x => x.FullName), purgeParams))
                {
                    var selectedFile = FilesViewModel.SelectedFiles.FirstOrDefault();
                    var currentFileName = selectedFile?.FullName;

                    LocalHistoryViewModel.Refresh(currentFileName);
                }
            }
        }

        public void OpenStorageManager()
        {
                    // Only works when the client also implements IProcessLauncher; otherwise the
                    // call does nothing.
                    var resourceProcessLauncher = client as DxpClient.IProcessLauncher;
                    resourceProcessLauncher?.SendMessage(new StringBuilder(ProcessKey),
                        new StringBuilder(ShowStorageManagerCommand), 0, client.GetCurrentView());
        }
        #endregion

        #region Implementation details


        /// <summary>
        /// Child views get the raw notification only while the panel is visible. The three Handle
        /// methods always run and each decides whether to apply or cache. Document notifications
        /// are processed before system and VCS ones.
        /// </summary>
        public void HandleNotification([MarshalAs(UnmanagedType.Interface), In] DxpClient.INotification argNotification)
        {
            try
            {
                InRefresh = true;

                if (IsPanelVisible())
                {
                    FoldersViewModel.HandleNotification(argNotification);
                    FilesViewModel.HandleNotification(argNotification);
                    RevisionsHistoryViewModel.HandleNotification(argNotification);
                    CombinedHistoryViewModel.HandleNotification(argNotification);
                }

                HandleDocumentNotifications(argNotification);
                HandleSystemNotifications(argNotification);
                HandleVersionControlNotifications(argNotification);
            }
            finally
            {
                InRefresh = false;
            }
        }

        private void HandleVersionControlNotifications(DxpClient.INotification argNotification)
        {
            var vcsNotification = argNotification as DxpClient.IVCSNotification;

            // File names arrive as one string. Splitting on both CR and LF with RemoveEmptyEntries
            // turns "a\r\nb" into ["a","b"]. Non-VCS notifications and a null name string give
            // null, which ends the method.
            var changedFileNames = vcsNotification?.GetFileNames()
                ?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (changedFileNames == null)
            {
                return;
            }

            if (IsPanelVisible())
            {
                switch (vcsNotification.GetCode())
                {
                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILESTATUSCHANGED:
                        NotifyStatusChanges(changedFileNames);
                        break;

                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILEREVISIONIDCHANGED:
                        NotifyRevisionChanged(changedFileNames);
                        break;

                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILEREPOSITORYLOCATIONCHANGED:
                        NotifyLocationInRepositoryChanged(changedFileNames);
                        break;

                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILEDELETED:
                        NotifyFilesDeleted(changedFileNames);
                        break;
                }
            }
            else
            {
                // While hidden, each known code overwrites its cache slot with the newest list.
                switch (vcsNotification.GetCode())
                {
                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILESTATUSCHANGED:
                        cachedVcsStatusChangedFiles = changedFileNames;
                        break;
                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILEREVISIONIDCHANGED:
                        cachedVcsRevisionsChangedFiles = changedFileNames;
                        break;
                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILEREPOSITORYLOCATIONCHANGED:
                        cachedVcsLocationInRepositoryChangedFiles = changedFileNames;
                        break;
                    case DxpClient.IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILEDELETED:
                        cachedVcsFilesDeletedFiles = changedFileNames;
                        break;
                }

                // Set for any VCS notification received while hidden, including codes the switch
                // does not cache.
                isRefreshNeeded = true;
            }
        }

        private void NotifyFilesDeleted(string[] fileNames)
        {
            FilesViewModel.FilesDeleted(fileNames);
        }

        private void NotifyLocationInRepositoryChanged(string[] fileNames)
        {
            FoldersViewModel.LocationInRepositoryChanged(fileNames);
        }

        /// <summary>
        /// Revision changes reach both the revisions view and the combined view so they stay in
        /// step.
        /// </summary>
        private void NotifyRevisionChanged(string[] fileNames)
        {
            RevisionsHistoryViewModel.RevisionsChanged(fileNames);
            CombinedHistoryViewModel.RevisionsChanged(fileNames);
        }

        /// <summary>
        /// Status changes update both the file list and the folder tree.
        /// </summary>
        private void NotifyStatusChanges(string[] fileNames)
        {
            FilesViewModel.StatusChanged(fileNames);
            FoldersViewModel.StatusChanged(fileNames);
        }

        private void HandleSystemNotifications(DxpClient.INotification argNotification)
        {
            var systemNotification = argNotification as DxpClient.ISystemNotification;

            // After preferences are saved, the view is marked stale and the visibility handler, if
            // any, is asked to act.
            if (systemNotification?.GetCode() == DxpClient.ISystemNotification.ISysCode.SYS_PREFERENCESWASSAVED)
            {
                isRefreshNeeded = true;
                VisibilityHandler?.DoAction();
            }
        }

        private void HandleDocumentNotifications(DxpClient.INotification argNotification)
        {
            var notification = argNotification as DxpClient.IDocumentNotification;
            var serverDocument = notification?.GetServerDocument();

            // No notification document. Nothing to handle.
            if (serverDocument == null)
            {
                return;
            }

            var kind = notification.GetCode();
            
            // While hidden, every code except closing is deferred: the document is cached for
            // Refresh, except PICKATASK documents, which are dropped. Closing is handled even
            // while hidden so stale project paths are cleared.
            if (!IsPanelVisible() && kind != DxpClient.IDocumentNotification.IDocumentCode.DOC_CLOSING)
            {
                if (!string.Equals(serverDocument.GetKind(), "PICKATASK", StringComparison.InvariantCultureIgnoreCase))
                {
                    cachedServerDocument = new DXP.ServerDocumentReference(serverDocument);
                    isRefreshNeeded = true;
                }

                return;
            }

            switch (kind)
            {
                // Saving refreshes only the local history, for the saved file.
                case DxpClient.IDocumentNotification.IDocumentCode.DOC_SAVING:
                    var fileName = serverDocument.GetFileName();
                    LocalHistoryViewModel.Refresh(fileName);
                    break;

                case DxpClient.IDocumentNotification.IDocumentCode.DOC_ACTIVATED:
                case DxpClient.IDocumentNotification.IDocumentCode.DOC_NEWDOCUMENT:
                case DxpClient.IDocumentNotification.IDocumentCode.DOC_READONLYSTATECHANGED:
                case DxpClient.IDocumentNotification.IDocumentCode.DOC_SAVEASSUCCESS:
                    ActivateProjectDocument(serverDocument);
                    break;

                // Closing the current project, matched against either the folders or the files
                // project path, resets project paths, free document and address bar. An
                // SVNDATABASELIB document also clears folders and local history, and points the
                // revision and combined history at the document the host now has focused.
                case DxpClient.IDocumentNotification.IDocumentCode.DOC_CLOSING:
                    var currentLocation = serverDocument.GetFileName();
                    if (FileHelpers.IsSameFile(currentLocation, FoldersViewModel.CurrentProjectFullPath)
                        || FileHelpers.IsSameFile(currentLocation, FilesViewModel.CurrentProjectFullPath))
                    {
                        if (string.Equals(serverDocument.GetKind(), "SVNDATABASELIB", StringComparison.InvariantCultureIgnoreCase))
                        {
                            FoldersViewModel.ClearFolders();
                            LocalHistoryViewModel.Clear();
                            var fileName2 = workSpace.DM_FocusedDocument()?.DM_FullPath();
                            RevisionsHistoryViewModel.Refresh(fileName2);
                            CombinedHistoryViewModel.Refresh(fileName2);
                        }

                        if (FileHelpers.IsSameFile(currentLocation, FocusedDocument))
                        {
                            FocusedDocument = string.Empty;
                        }

                        FoldersViewModel.CurrentProjectFullPath = string.Empty;
                        FilesViewModel.CurrentProjectFullPath = string.Empty;
                        FoldersViewModel.FreeDocument = string.Empty;
                        AddressBarViewModel.CurrentFolder = string.Empty;
                    }
                    else if (FileHelpers.IsSameFile(currentLocation, FocusedDocument))
                    {
                        FocusedDocument = string.Empty;
                    }

                    break;

                case DxpClient.IDocumentNotification.IDocumentCode.DOC_FOCUSED:
                case DxpClient.IDocumentNotification.IDocumentCode.DOC_RESOURCECHANGED:
                    // With nothing focused, a full refresh is requested; otherwise the notified
                    // document is activated directly.
                    if (string.IsNullOrEmpty(FocusedDocument))
                    {
                        isRefreshNeeded = true;
                        VisibilityHandler?.DoAction();
                    }
                    else
                    {
                        ActivateProjectDocument(serverDocument);
                    }
                    break;
            }
        }

        private void OnFoldersViewModelSelectedFolderChanged(
            object sender,
            ValueChangedEventArgs<FolderModel> e)
        {
            // The address bar follows every selection change. The files view and Refresh are
            // updated only outside InRefresh, and that Refresh is not forced, so it does work only
            // when one is pending.
            AddressBarViewModel.CurrentFolder = e.NewValue?.Path;
            if (!InRefresh)
            {
                FilesViewModel.CurrentFolderModel = e.NewValue;
                Refresh();
            }
        }

        private void OnAddressBarViewModelHideProjectFilesNotInProjectChanged(
            object sender,
            ValueChangedEventArgs<bool> e)
        {
            // Keeps the files view's hide flag equal to the address bar's.
            FilesViewModel.HideProjectFilesNotInProject = e.NewValue;
        }
        private void ActivateProjectDocument(DxpClient.IServerDocument serverDocument)
        {
            try
            {
                InRefresh = true;
                // A null document gives an empty name. That is not rooted, so nothing is
                // activated.
                var documentFileName = serverDocument?.GetFileName() ?? string.Empty;
                var docKind = serverDocument?.GetKind();

                // Relative paths and the already focused document are skipped. After that, the
                // checks run in order: free documents project first, then SVNDATABASELIB
                // documents, then any kind except PROJECTGROUP.
                if (Path.IsPathRooted(documentFileName) && !FileHelpers.IsSameFile(FocusedDocument, documentFileName))
                {
                    if (string.Equals(vcsProjectService.GetCurrentDxpProjectFilePath(), "Free Documents", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ActivateFreeDocument(documentFileName, docKind);
                    }
                    else if (string.Equals(docKind, "SVNDATABASELIB", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ActivateSvnDbLibDocument(documentFileName);
                    }
                    else if (!string.Equals(docKind, "PROJECTGROUP", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ActivateCommonProjectDocument(documentFileName, docKind);
                    }
                }
            }
            finally
            {
                InRefresh = false;
            }
        }

        private void ActivateFreeDocument(string documentFileName, string kind)
        {
            try
            {
                InRefresh = true;
                // A database library opened as a free document is shown as a library. If that
                // leaves both the folder and file lists empty, the file itself is listed.
                if ("SVNDATABASELIB".Equals(kind, StringComparison.InvariantCultureIgnoreCase))
                {
                    ActivateSvnDbLibDocument(documentFileName);
                    if (!FoldersViewModel.Folders.Any() && !FilesViewModel.Files.Any())
                    {
                        FilesViewModel.ShowFreeDocumentFile(documentFileName);
                    }
                }
                else
                {
                    // Other free documents clear the folder tree and project path, label it "Free
                    // Documents", point the address bar at the document's directory, and refresh
                    // all three history views for that file.
                    SetSvnDbLibRelated(false);
                    FoldersViewModel.ClearFolders();
                    FoldersViewModel.CurrentProjectFullPath = string.Empty;
                    FilesViewModel.CurrentFolderModel = null;
                    FocusedDocument = documentFileName;
                    FoldersViewModel.Caption = "Free Documents";
                    FilesViewModel.ShowFreeDocumentFile(documentFileName);
                    AddressBarViewModel.CurrentFolder = Path.GetDirectoryName(documentFileName);
                    RevisionsHistoryViewModel.Refresh(documentFileName);
                    LocalHistoryViewModel.Refresh(documentFileName);
                    CombinedHistoryViewModel.Refresh(documentFileName);
                }
            }
            finally
            {
                InRefresh = false;
            }
        }

        /// <summary>
        /// The library file itself serves as the project path. For example, "C:\Libs\Parts.lib"
        /// gives the caption "Parts.lib".
        /// </summary>
        private void ActivateSvnDbLibDocument(string documentFileName)
        {
            SetSvnDbLibRelated(true);
            FocusedDocument = documentFileName;
            FoldersViewModel.CurrentProjectFullPath = documentFileName;
            FoldersViewModel.Caption = Path.GetFileName(documentFileName);
            FilesViewModel.CurrentFolderModel = FoldersViewModel.SelectedFolder;
            RevisionsHistoryViewModel.Refresh(documentFileName);
            LocalHistoryViewModel.Refresh(documentFileName);
            CombinedHistoryViewModel.Refresh(documentFileName);
        }

        /// <summary>
        /// Keeps the library flag identical across the files, folders and address bar views.
        /// </summary>
        private void SetSvnDbLibRelated(bool value)
        {
            FilesViewModel.DocumentIsSVNDBLibRelated = value;
            FoldersViewModel.DocumentIsSVNDBLibRelated = value;
            AddressBarViewModel.DocumentIsSVNDBLibRelated = value;
        }

        /// <summary>
        /// kind must be non-null, since EndsWith is called on it. A kind ending in "Project",
        /// checked with case, means the document is the project itself, so "C:\P\Board.prj" becomes
        /// the project path. Any other kind uses the host's current project path.
        /// </summary>
        private void ActivateCommonProjectDocument(
            string location,
            string kind)
        {
            try
            {
                InRefresh = true;

                FocusedDocument = location;
                if (!string.IsNullOrWhiteSpace(FocusedDocument))
                {
                    var projectPath = kind.EndsWith("Project")
                        ? location
                        : vcsProjectService.GetCurrentDxpProjectFilePath();

                    // A rooted project path switches to project mode. Otherwise the document is
                    // shown as a free document under that non-rooted path.
                    if (Path.IsPathRooted(projectPath))
                    {
                        SetSvnDbLibRelated(false);
                        FoldersViewModel.CurrentProjectFullPath = projectPath;
                        FilesViewModel.CurrentProjectFullPath = projectPath;
                        FilesViewModel.CurrentDocument = location;

                        // Revisions are focused on the project only when the service reports a
                        // current VCS project.
                        var hasFocusedProject = vcsProjectService.GetCurrentVcsProject() != null;
                        if (hasFocusedProject)
                        {
                            RevisionsHistoryViewModel.FocusProject(vcsProjectService.GetCurrentVcsProject());
                        }
                    }
                    else
                    {
                        FoldersViewModel.FreeDocument = FocusedDocument;
                        FilesViewModel.CurrentProjectFullPath = projectPath;
                    }
                }
            }
            finally
            {
                InRefresh = false;
            }
        }

        private void OnFilesViewModelSelectedFileChanged(
            object sender,
            ValueChangedEventArgs<FileModel> e)
        {
            // Clearing the selection passes an empty string, not null, to all three history views.
            var selectedFile = e.NewValue != null ? e.NewValue.FullName : string.Empty;
            LocalHistoryViewModel.Refresh(selectedFile);
            RevisionsHistoryViewModel.Refresh(selectedFile);
            CombinedHistoryViewModel.Refresh(selectedFile);
        }

        private bool IsPcbCopperCompareApplicable(string currentFileName)
        {
            return string.Equals(client.GetDocumentKindFromDocumentPath(currentFileName), "PCB");
        }

        private bool IsPanelVisible()
        {
            // With a null handler this returns false; otherwise it is the inverse of IsSuspended.
            return !VisibilityHandler?.IsSuspended ?? false;
        }

        public VcsFileNames.IVcsFileNames GetFocusedFolder()
        {
            // With no selected folder, null is passed to the factory.
            var folderPath = FoldersViewModel.SelectedFolder?.Path;
            var folderPaths = fileNamesFactory.CreateFromSingleFileName(folderPath);
            return folderPaths;
        }

        private ICombinedCommandProxyHandler GetActiveCommandProxyHandler()
        {
            // The conditional casts LocalHistoryViewModel, so the injected local history view must
            // also implement ICombinedCommandProxyHandler.
            return IsClassicView ? (ICombinedCommandProxyHandler)LocalHistoryViewModel : CombinedHistoryViewModel;
        }

        public void StartEditingFolder(string folderPath)
        {
            // Rename mode starts only for a selected folder that the folders view allows to be
            // renamed.
            if (FoldersViewModel.SelectedFolder != null && FoldersViewModel.CanRenameFolder())
            {
                FoldersViewModel.IsInEditMode = true;
            }
        }


        public VcsFileNames.IVcsFileNames GetFocusedFile()
        {
            return fileNamesFactory.CreateFromFileNames(FilesViewModel.SelectedFiles.Select(f => f.FullName));
        }

        public void StartEditingFile(string filePath)
        {
            // Rename mode starts only when exactly one file is selected.
            if (FilesViewModel.SelectedFiles != null && FilesViewModel.SelectedFiles.Count == 1)
            {
                FilesViewModel.IsInEditMode = true;
            }
        }

        #endregion Implementation details
    }
}
