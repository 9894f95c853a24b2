/*
 * Keeps a WPF file list for one folder in step with the current project or document, the
 * version-control file service and host notifications. Setting CurrentProjectFullPath, whether
 * directly, through ShowFreeDocumentFile or from HandleNotification, updates the focused document,
 * resolves the folder through the folders view model and rebuilds Files via Refresh. Refresh tries
 * to carry the previous selection over by full name. StatusChanged and FilesDeleted patch the list
 * in place instead of rebuilding it. Models added through AddFile are subscribed to
 * OnFileRenaming, which validates and performs renames that the view starts through edit mode, and
 * BeginUpdate/EndUpdate collapse any Refresh calls made in between into one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.CopyPaste;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.CopyPaste;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using Melnotro.VersionControl.Wpf.Properties;
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public class FilesViewModel : NotifyPropertyChangedBase, IFilesViewModel, INotificationHandler, IContextMenuHandler, IFocusableViewModel
    {
        /// <summary>
        /// Files with this extension are never added to the list by StatusChanged, even when a
        /// status notification names them.
        /// </summary>
        private const string SourceSafeExtension = ".scc";

        private readonly IVcsFileService vcsFileService;
        private readonly IFileSystemService fileSystemService;
        private readonly IClient client;
        private readonly IVcsProjectService vcsProjectService;
        private readonly IUIService uiService;
        private readonly ICopyPasteService copyPasteService;
        private readonly RT_VCSFileNames.IVcsFileNamesFactory fileNamesFactory;

        private string currentDocument;
        private string currentProjectFullPath;

        /// <summary>
        /// When true, Refresh skips the check that the project file exists, and
        /// HideProjectFilesNotInProject reads as false whatever was stored.
        /// </summary>
        private bool documentIsSvndbLibRelated;
        private bool inRefresh;
        private bool stopNotifications;
        /// <summary>
        /// Each model added through AddFile carries an OnFileRenaming subscription, which
        /// ClearFiles and FilesDeleted remove before dropping it.
        /// </summary>
        private ObservableItemsCollection<FileModel> files = new ObservableItemsCollection<FileModel>();
        private FileModel selectedFile;
        private ObservableItemsCollection<FileModel> selectedFiles = new ObservableItemsCollection<FileModel>();
        private bool hideProjectFilesNotInProject;
        private string filesHeader;
        private bool isInEditMode;
        private bool isFocused;
        private FolderModel currentFolderModel;
        private IFoldersViewModel foldersViewModel;
        /// <summary>
        /// Nesting depth of BeginUpdate calls; while above zero, Refresh only records that a
        /// refresh is owed in beginUpdateNeedRefresh.
        /// </summary>
        private int beginUpdateCounter;
        private bool beginUpdateNeedRefresh;

        public FilesViewModel(IDXPWorkSpace workSpace, IVcsFileService vcsFileService, IVcsFolderService vcsFolderService,
                              IClient client, IFileSystemService fileSystemService, IVcsProjectService vcsProjectService,
                              IVcsProviderManager vcsProviderManager, IUIService uiService, ICopyPasteService copyPasteService,
                              RT_VCSFileNames.IVcsFileNamesFactory fileNamesFactory)
        {
            this.client = client;
            this.vcsFileService = vcsFileService;
            this.fileSystemService = fileSystemService;
            this.vcsProjectService = vcsProjectService;
            this.uiService = uiService;
            this.copyPasteService = copyPasteService;
            this.fileNamesFactory = fileNamesFactory;

            // Every command except CancelEditCommand is disabled while a rename is in progress, so
            // the list cannot be reloaded or changed under an open edit.
            OpenFileCommand = new RelayCommand<object>(obj => OpenObjects(null), obj => !IsInEditMode);
            DeleteFileCommand = new RelayCommand<object>(obj => DeleteFiles(), obj => CanDeleteFiles() && !IsInEditMode);
            CopyFileCommand = new RelayCommand<object>(obj => CopyFiles(), obj => CanCopyFiles() && !IsInEditMode);
            PasteFileCommand = new RelayCommand<object>(obj => PasteFiles(), obj => CanPaste() && !IsInEditMode);
            RefreshCommand = new RelayCommand<object>(obj => Refresh(), obj => !IsInEditMode);
            // Setting IsInEditMode to true may be refused by its setter, so executing this command
            // does not guarantee that editing starts.
            RenameFileCommand = new RelayCommand<object>(obj => IsInEditMode = true, obj => CanRenameFiles() && !IsInEditMode);
            CancelEditCommand = new RelayCommand<object>(obj =>
                                                         {
                                                             IsInEditMode = false;
                                                             // Leaving edit mode first and then reverting the
                                                             // name discards whatever the user typed into the
                                                             // selected model.
                                                             SelectedFile?.RevertFileName();
                                                         }, obj => IsInEditMode);
        }

        public event EventHandler<ValueChangedEventArgs<FileModel>> SelectedFileChanged;

        public bool IsFocused
        {
            get { return isFocused; }
            set { Set(ref isFocused, value); }
        }

        public string CurrentFolder => currentFolderModel?.Path ?? string.Empty;

        public FolderModel CurrentFolderModel
        {
            get { return currentFolderModel; }
            set
            {
                // Models are compared by path rather than by reference, so assigning another model
                // with the same path is ignored. Assigning null while already null still
                // refreshes, because CurrentFolder is then "" and the new path is null.
                if (!Equals(CurrentFolder, value?.Path))
                {
                    currentFolderModel = value;
                    Refresh();
                }
            }
        }

        public string CurrentDocument
        {
            get { return currentDocument; }
            set
            {
                if (Set(ref currentDocument, value))
                {
                    // Marks only models whose FullName equals the document with an exact,
                    // case-sensitive comparison, then makes those the selection, which also sets
                    // SelectedFile to the first of them.
                    foreach (var f in Files) f.IsFocusedDocument = (f.FullName == currentDocument);
                    var items = Files.Where(file => file.IsFocusedDocument);
                    SelectedFiles = new ObservableItemsCollection<FileModel>(items);
                }
            }
        }

        public string CurrentProjectFullPath
        {
            get
            {
                return currentProjectFullPath;
            }

            set
            {
                if (Set(ref currentProjectFullPath, value))
                {
                    // The project file itself becomes the focused document, so it is highlighted
                    // and selected once it appears in the list.
                    CurrentDocument = currentProjectFullPath;
                }

                // For example, "C:\P\a.PrjPcb" gives folder "C:\P"; an empty path gives an empty
                // folder, which Refresh treats as nothing to list.
                var folderPath = string.IsNullOrEmpty(currentProjectFullPath) ? string.Empty : Path.GetDirectoryName(currentProjectFullPath);
                if (!Equals(CurrentFolderModel?.Path, folderPath))
                {
                    // Resolves to null if InitFolders has not been called or the folder is
                    // unknown, leaving CurrentFolder empty.
                    CurrentFolderModel = foldersViewModel?.GetFolderByPath(folderPath);
                    Refresh();
                }
            }
        }

        public bool DocumentIsSVNDBLibRelated
        {
            get
            {
                return documentIsSvndbLibRelated;
            }

            set
            {
                Set(ref documentIsSvndbLibRelated, value);
            }
        }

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

        public bool IsLoading
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        public bool StopNotifications
        {
            get
            {
                return stopNotifications;
            }

            set
            {
                Set(ref stopNotifications, value);
            }
        }

        public bool IsInEditMode
        {
            get
            {
                return isInEditMode;
            }

            set
            {
                // Entering edit mode needs a selected file that no other user owns; otherwise the
                // request is dropped, after TryOwnFile has shown its warning.
                if (value)
                {
                    if (SelectedFile != null && TryOwnFile(SelectedFile.FullName))
                    {
                        Set(ref isInEditMode, true);
                    }
                }
                else
                {
                    Set(ref isInEditMode, false);
                }
            }
        }

        public ObservableItemsCollection<FileModel> Files
        {
            get
            {
                return files;
            }

            set
            {
                if (Set(ref files, value))
                {
                    // A replaced list invalidates any rename in progress, so edit mode is left.
                    IsInEditMode = false;
                }
            }
        }

        public ICommand OpenFileCommand { get; }

        public ICommand DeleteFileCommand { get; }

        public ICommand CopyFileCommand { get; }

        public ICommand PasteFileCommand { get; }

        public ICommand RefreshCommand { get; }

        public ICommand RenameFileCommand { get; }

        public ICommand CancelEditCommand { get; }

        public FileModel SelectedFile
        {
            get
            {
                return selectedFile;
            }

            set
            {
                var oldValue = selectedFile;
                if (Set(ref selectedFile, value))
                {
                    // The event fires with the previous and new model before edit mode is cleared.
                    SelectedFileChanged?.Invoke(this, new ValueChangedEventArgs<FileModel>(oldValue, value));
                    IsInEditMode = false;
                }
            }
        }

        public ObservableItemsCollection<FileModel> SelectedFiles
        {
            get
            {
                return selectedFiles;
            }

            set
            {
                if (Set(ref selectedFiles, value))
                {
                    IsInEditMode = false;
                    // Keeps SelectedFile in step with the collection; an empty or null collection
                    // clears SelectedFile.
                    SelectedFile = value?.FirstOrDefault();
                }
            }
        }

        public bool HideProjectFilesNotInProject
        {
            get
            {
                // Project filtering is switched off while the current document is related to the
                // SVN database library, regardless of the stored flag.
                return hideProjectFilesNotInProject && !DocumentIsSVNDBLibRelated;
            }

            set
            {
                if (Set(ref hideProjectFilesNotInProject, value))
                {
                    Refresh();
                }
            }
        }

        public string FilesHeader
        {
            get
            {
                return filesHeader;
            }

            set
            {
                Set(ref filesHeader, value);
            }
        }
        
        private bool SameNames(string name1, string name2)
        {
            return string.Equals(name1, name2, StringComparison.OrdinalIgnoreCase);
        }

        public void Refresh(bool forced = false)
        {
            // Inside a BeginUpdate/EndUpdate block the refresh is only recorded, and EndUpdate
            // performs it once at the outermost end.
            if (beginUpdateCounter > 0)
            {
                beginUpdateNeedRefresh = true;
                return;
            }
            InRefresh = true;
            try
            {
                // A relative project path ends the refresh without touching the current list; the
                // finally block still resets InRefresh.
                if (!string.IsNullOrWhiteSpace(CurrentProjectFullPath) && !Path.IsPathRooted(CurrentProjectFullPath))
                {
                    return;
                }

                if (!DocumentIsSVNDBLibRelated)
                {
                    if (string.IsNullOrWhiteSpace(CurrentProjectFullPath) || !fileSystemService.IsFileExists(CurrentProjectFullPath))
                    {
                        ClearFiles();
                        FilesHeader = Resources.ProjectFilesHeader;
                        return;
                    }
                }
                UpdateCaption();
                // The selection is copied before ClearFiles, because the rebuilt list holds new
                // models and the old selection can only be matched back by name.
                var selectedFiles = SelectedFiles?.ToArray();

                ClearFiles();
                if (!string.IsNullOrWhiteSpace(CurrentFolder))
                {
                    AddFiles(vcsFileService.GetFiles(CurrentFolder, HideProjectFilesNotInProject, CurrentProjectFullPath));

                    if (selectedFiles != null && selectedFiles.Any())
                    {
                        // Assigning a fresh empty collection resets SelectedFile to null; matches
                        // are then added directly, which bypasses the setter, so SelectedFile is
                        // set explicitly afterwards.
                        SelectedFiles = new ObservableItemsCollection<FileModel>();
                        foreach (var oldFile in selectedFiles)
                        {
                            // Names are compared case-insensitively, and a model is added only
                            // once even if the old selection listed the same file twice.
                            var newFile = Files.FirstOrDefault(f => SameNames(f.FullName, oldFile.FullName));
                            if (newFile != null && !SelectedFiles.Any(f => SameNames(f.FullName, newFile.FullName)))
                            { 
                                SelectedFiles.Add(newFile);
                            }
                        }

                        SelectedFile = SelectedFiles.FirstOrDefault();
                    }
                    else
                    {
                        // With no previous selection, the first listed file becomes selected, if
                        // the folder has any.
                        SelectedFiles = new ObservableItemsCollection<FileModel>();
                        var newFile = Files.FirstOrDefault();
                        if (newFile != null)
                        {
                            SelectedFiles.Add(newFile);
                            SelectedFile = SelectedFiles.FirstOrDefault();
                        }
                    }
                }
            }
            finally
            {
                InRefresh = false;    
            }
        }

        public void UpdateCaption()
        {
            // The header shows the resource text for project files or for all files, and then
            // appends " (" + vault name + ")" when the folder model has a design vault name.
            FilesHeader = HideProjectFilesNotInProject
                                     ? Resources.ProjectFilesHeader
                                     : Resources.AllFilesHeader;

            var designVaultName = CurrentFolderModel?.DesignVaultName;
            if (!string.IsNullOrEmpty(designVaultName))
            {
                FilesHeader += " (" + designVaultName + ")";
            }
        }

        public void StatusChanged(string[] fileNames)
        {
            if (string.IsNullOrEmpty(CurrentFolder))
            {
                return;
            }

            // Blank entries are skipped, so a notification may carry empty names without effect.
            var files = fileNames.Where(f => !string.IsNullOrWhiteSpace(f));
            foreach (var fileName in files)
            {
                if (HideProjectFilesNotInProject)
                {
                    // With project filtering on, a file whose project cannot be found, or which
                    // that project does not contain, is ignored.
                    var project = DXP.Utils.GetProjectOfDocument(fileName, false);
                    string projectPath = project?.DM_ProjectFullPath();
                    if (string.IsNullOrEmpty(projectPath)
                        || !vcsProjectService.IsDocumentInProject(projectPath, fileName))
                    {
                        continue;
                    }
                }

                string file = Path.GetFileName(fileName);
                // Only files lying directly in the current folder count; with CurrentFolder
                // "C:\P", "C:\P\a.SchDoc" matches but "C:\P\sub\a.SchDoc" does not.
                if (FileHelpers.IsSameFile(fileName, Path.Combine(CurrentFolder, file)))
                {
                    string status = vcsProjectService.GetFileStatusStringInCurrentProject(fileName);
                    // A model can match by its current file name or by its pending name, so a file
                    // awaiting a rename still gets its status.
                    FileModel fileModel = Files.FirstOrDefault(f => FileHelpers.IsSameFile(Path.GetFileName(f.FullName), file)
                                                                    || FileHelpers.IsSameFile(f.PendingName, file));

                    if (fileModel != null)
                    {
                        fileModel.StatusString = status;
                    }
                    else if (!SourceSafeExtension.Equals(Path.GetExtension(file), StringComparison.OrdinalIgnoreCase)
                          && !(fileSystemService.IsDirectoryExists(fileName)))
                    {
                        // An unknown file is added as a new model with the status just read,
                        // unless it has the SourceSafe extension or the name is a directory.
                        fileModel = vcsFileService.CreateFileModel(fileName, CurrentProjectFullPath);
                        fileModel.StatusString = status;

                        AddFile(fileModel);
                    }
                }
            }
        }

        public void FilesDeleted(string[] fileNames)
        {
            foreach (var fullFileName in fileNames)
            {
                string file = Path.GetFileName(fullFileName);
                if (FileHelpers.IsSameFile(fullFileName, Path.Combine(CurrentFolder, file)))
                {
                    // The match uses the model's File against the bare name with the ordinal ==
                    // operator, unlike the case-insensitive helpers used elsewhere.
                    FileModel fileModel = Files.FirstOrDefault(f => f.File == file);
                    if (fileModel != null)
                    {
                        // The rename handler is detached before removal so a dropped model no
                        // longer reaches OnFileRenaming.
                        fileModel.FileRenaming -= OnFileRenaming;
                        Files.Remove(fileModel);
                    }
                }
            }
        }

        public void ShowContexMenu(object sender, ExecutedRoutedEventArgs e)
        {
            client.GetGUIManager().ShowTreeAsPopup("MNStorageExplorer_FileMenu");
        }

        public void OpenObjects(StringBuilder args)
        {
            // The loop runs over a copy, so changes to SelectedFiles while files open cannot
            // disturb the enumeration; the args parameter is not used.
            foreach (var file in SelectedFiles.ToList())
            {
                vcsFileService.OpenObject(file);
            }
        }

        private void AddFiles(IEnumerable<FileModel> files)
        {
            foreach (var file in files)
            {
                AddFile(file);
            }
        }

        private void AddFile(FileModel file)
        {
            // Subscribing here is what routes in-place renames of this model to OnFileRenaming.
            file.FileRenaming += OnFileRenaming;
            Files.Add(file);
        }

        private void ClearFiles()
        {
            // Handlers are removed before the collection is replaced; assigning Files also leaves
            // edit mode.
            foreach (var file in Files)
            {
                file.FileRenaming -= OnFileRenaming;
            }

            Files = new ObservableItemsCollection<FileModel>();
        }

        /// <summary>
        /// This should only be called to sync the viewmodel with the pickatask file.
        /// </summary>
        /// <param name="filePath">Path of the pickatask file.</param>
        public void ShowFreeDocumentFile(string filePath)
        {
            // Goes through the CurrentProjectFullPath setter, so the focused document, folder
            // model and list follow the given path.
            CurrentProjectFullPath = filePath;
        }

        private void PasteFiles()
        {
            string currentFolder = CurrentFolder;
            if (!string.IsNullOrEmpty(currentFolder))
            {
                // Pastes only when a folder is shown, then refreshes so that the pasted files
                // appear in the list.
                copyPasteService.Paste(currentFolder);
                Refresh();
            }
        }

        private void DeleteFiles()
        {
            vcsFileService.DeleteFiles(Melnotro.Dxp.Classes.Extensions.CreateFromFileNames(fileNamesFactory, SelectedFiles.Select(f => f.FullName)));
        }

        public bool CanDeleteFiles()
        {
            // Deletion is blocked while the current project file is among the selected files; the
            // path comparison is exact and case-sensitive.
            return !IsProjectSelected();
        }

        public bool CanRenameFiles()
        {
            // Renaming is also blocked when any selected file no longer exists on disk.
            return !IsProjectSelected() && !IsMissingSelected();
        }

        public void InitFolders(IFoldersViewModel foldersViewModel)
        {
            // Needs to be called before CurrentProjectFullPath is set, otherwise the folder lookup
            // has nothing to resolve against.
            this.foldersViewModel = foldersViewModel;
        }

        public void CopyFiles()
        {
            copyPasteService.Copy(SelectedFiles.Select(f => new FileCopyPasteItem(f.FullName)));
        }

        public bool CanCopyFiles()
        {
            return SelectedFiles.Any();
        }

        public bool CanPaste()
        {
            // Paste is available whenever the copy-paste service holds any items, regardless of
            // the current selection.
            return copyPasteService.GetCopyPasteList().Any();
        }

        private bool IsProjectSelected()
        {
            return SelectedFiles.Any(f => string.Equals(f.FullName, vcsProjectService.GetCurrentDxpProjectFilePath()));
        }

        private bool IsMissingSelected()
        {
            return SelectedFiles.Any(f => !fileSystemService.IsFileExists(f.FullName));
        }

        private void OnFileRenaming(object sender, ValueChangedEventArgs<string> e)
        {
            // The edited value is a bare name placed in the old file's folder; old "C:\P\a.SchDoc"
            // with new "b.SchDoc" gives "C:\P\b.SchDoc", which is then validated.
            var newFullName = Path.Combine(Path.GetDirectoryName(e.OldValue), e.NewValue);
            var fileModel = Files.FirstOrDefault(f => FileHelpers.IsSameFile(f.FullName, e.OldValue));
            try
            {
                if (ValidateFileName(newFullName))
                {
                    // After the service renames the file, the model takes the new name; an invalid
                    // name or any exception reverts the model to its old name, and exceptions are
                    // reported with their message.
                    vcsFileService.RenameFile(e.OldValue, e.NewValue);
                    fileModel?.FolderRenamed(Path.GetFileName(e.NewValue));
                }
                else
                {
                    fileModel?.RevertFileName();
                }
            }
            catch (Exception ex)
            {
                uiService.ShowError(ex.Message, "Error");
                fileModel?.RevertFileName();
            }
        }

        private bool ValidateFileName(string newFileName)
        {
            if (string.IsNullOrWhiteSpace(newFileName))
            {
                uiService.ShowError(Resources.FileNameCannotBeEmpty, "Error");
                return false;
            }

            // Renaming onto a path that already exists is refused with an error message.
            if (fileSystemService.IsFileExists(newFileName))
            {
                uiService.ShowError(string.Format(Resources.FileAlreadyExists, newFileName), "Error");
                return false;
            }

            return true;
        }

        public void HandleNotification([In] [MarshalAs(UnmanagedType.Interface)] INotification argNotification)
        {
            // While StopNotifications is set, every host notification is ignored.
            if (StopNotifications)
            {
                return;
            }

            var documentNotification = argNotification as IDocumentNotification;
            // Notifications that are not document notifications yield null here and match no case.
            switch (documentNotification?.GetCode())
            {
                case 10:
                    Refresh();
                    break;

                case 11:
                    Refresh();
                    break;

                case 4:
                case 15:
                    var document = documentNotification.GetServerDocument();
                    // Documents whose kind is PICKATASK, in any case, do not move the view; any
                    // other document makes its file name the current project path, or null if
                    // there is no document.
                    if (!string.Equals(document?.GetKind(), "PICKATASK", StringComparison.InvariantCultureIgnoreCase))
                    {
                        CurrentProjectFullPath = document?.GetFileName();
                    }
                    break;

                case 19:
                    // The focused document is cleared only when the affected document's file name
                    // matches it case-insensitively.
                    if (string.Equals(documentNotification.GetServerDocument()?.GetFileName(), CurrentDocument, StringComparison.InvariantCultureIgnoreCase))
                    {
                        CurrentDocument = string.Empty;
                    }
                    break;
            }
        }

        private bool TryOwnFile(string fileName)
        {
            string ownershipUserFullName;
            string ownershipMachineName;
            if (DXP.Utils.FileOwnershipIsOwnedByOther(fileName, out ownershipUserFullName, out ownershipMachineName))
            {
                // When another user or machine owns the file, the warning is shown at the save
                // warning level from the project service and ownership is refused.
                DXP.Utils.FileOwnershipWarnOwnedByOther(fileName, ownershipUserFullName, ownershipMachineName, vcsProjectService.GetWarningLevelSave());
                return false;
            }
            return true;
        }

        public void BeginUpdate()
        {
            beginUpdateCounter += 1;
        }

        public void EndUpdate()
        {
            beginUpdateCounter -= 1;
            // Extra EndUpdate calls are clamped at zero, so an unmatched EndUpdate does not
            // disturb later nesting.
            if (beginUpdateCounter < 0)
            {
                beginUpdateCounter = 0;
            }
            // For example, with Begin, Begin, Refresh, End, End, the refresh is deferred and then
            // runs once at the second End. The flag is reset after Refresh, which runs with the
            // counter at zero and so does not set the flag again.
            if (beginUpdateCounter == 0 && beginUpdateNeedRefresh)
            {
                Refresh();
                beginUpdateNeedRefresh = false;
            }
        }
    }
}
