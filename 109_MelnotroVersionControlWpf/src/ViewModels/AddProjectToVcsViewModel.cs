/*
 * Backs a dialog that shows the files of one or more projects as checkable trees so the user can
 * pick which ones go to version control. Setting Projects rebuilds ProjectItems: for each project
 * a files provider lists the files of the project folder and its subfolders, the tree builder
 * turns their relative paths into items, and each item then gets its icon, status, project
 * membership and check state. Setting Projects also registers the notification handler, after
 * which file-status notifications refresh the Status of matching items through treeItems. The OK,
 * alternative OK and Cancel commands set DialogResult, which raises OnDialogResultSet, and
 * GetSelectedFiles then collects the checked files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Models;
using Melnotro.VersionControl.Contracts.Interfaces.Tree;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using static Melnotro.VersionControl.Contracts.IoC;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using Melnotro.VersionControl.Contracts.Models.Tree;
using DevExpress.XtraPrinting.Native;
using DXP;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public partial class AddProjectToVcsViewModel : NotifyPropertyChangedBase, IAddProjectToVcsViewModel, IDialogViewModel, IDisposable
    {
        private readonly IVcsFileService vcsFileService;

        private readonly IVcsFolderService vcsFolderService;

        private readonly IVcsProjectService vcsProjectService;

        private readonly ITreeBuilderService<TreeItem> treeBuilder;

        private readonly VcsNotificationHandler notificationHandler;

        private bool? dialogResult;

        private bool isKeepCheckedOut;

        private string comment = string.Empty;

        private bool isShowCommentSection;

        private bool isShowCheckOutSection;

        private IReadOnlyCollection<IVcsProjectInfo> projects;

        private bool hideProjectFilesNotInProject;

        /// <summary>
        /// Maps full paths to the items of the project tree built last in RefreshProjectItems. It
        /// uses the default case-sensitive comparison, unlike the case-insensitive file map built
        /// there.
        /// </summary>
        private Dictionary<string, TreeItem> treeItems;

        public bool IsCommitAvailable { get; private set; }

        public event EventHandler<WpfServerDialogResultArgs> OnDialogResultSet; 

        /// <summary>
        /// Names with no matching item are skipped. For a match, the status text is read again from
        /// the project service rather than taken from the notification.
        /// </summary>
        private void NotifyStatusChanges(string[] fileNames)
        {
            foreach (var f in fileNames)
            {
                TreeItem i;
                if (treeItems.TryGetValue(f, out i))
                    i.Status = vcsProjectService.GetFileStatusStringInCurrentProject(f);
            }
        }

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                // OnDialogResultSet fires only when Set reports a new value, so assigning the same
                // result twice raises it once.
                if (Set(ref dialogResult, value))
                {
                    OnDialogResultSet?.Invoke(this, new WpfServerDialogResultArgs(value));
                }
            }
        }

        public bool IsKeepCheckedOut
        {
            get { return isKeepCheckedOut; }
            set { Set(ref isKeepCheckedOut, value); }
        }

        public string Comment
        {
            get { return comment; }
            set { Set(ref comment, value); }
        }

        public IReadOnlyCollection<IVcsProjectInfo> Projects
        {
            get { return projects; }
            set
            {
                // On a new collection the tree is rebuilt first and the status handler is
                // registered afterwards, so notifications only arrive once items exist in
                // treeItems.
                if (Set(ref projects, value))
                {
                    RefreshProjectItems();
                    notificationHandler.RegisterHandler();
                }
            }
        }

        public bool IsShowCommentSection
        {
            get { return isShowCommentSection; }
            set { Set(ref isShowCommentSection, value); }
        }

        public bool HideProjectFilesNotInProject
        {
            get { return hideProjectFilesNotInProject; }
            set { Set(ref hideProjectFilesNotInProject, value); }
        }

        public bool IsShowCheckOutSection
        {
            get { return isShowCheckOutSection; }
            set { Set(ref isShowCheckOutSection, value); }
        }

        public bool IsMultiActions
        {
            // True only when both commit and push are offered. The alternative OK command clears
            // IsPushAvailable, which turns this off.
            get { return IsCommitAvailable && IsPushAvailable; }
        }

        public ICommand OKCommand { get; private set; }

        public ICommand AlternativeOKCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand SelectProjectDocumentsCommand { get; private set; }

        public ObservableCollection<TreeItem> ProjectItems { get; set; } = new ObservableCollection<TreeItem>();

        public string ProjectFullPath { get; set; }

        public DialogType DialogType { get; set; }

        private TreeItem Root
        {
            // Only the first project's tree counts as the root for selecting project documents.
            get { return ProjectItems.FirstOrDefault(); }
        }

        public AddProjectToVcsViewModel(
            IVcsFileService vcsFileService,
            IVcsFolderService vcsFolderService,
            IVcsProjectService vcsProjectService,
            IFileSystemService fileSystemService,
            ITreeBuilderService<TreeItem> treeBuilder)
        {
            this.vcsFileService = vcsFileService;
            this.vcsFolderService = vcsFolderService;
            this.treeBuilder = treeBuilder;
            this.vcsProjectService = vcsProjectService;

            InitializeCommands();

            // The handler reacts only to changed-file-status notifications, and it is not
            // registered until Projects is set.
            notificationHandler = new VcsNotificationHandler(Handler);
            notificationHandler.WithCode(VCSNotification_Codes.eVCSChangedFileStatus);
        }

        private void Handler(IVCSNotification argNotification)
        {
            // The file names come as one string and are split on both carriage return and line
            // feed with empty pieces dropped, so "a\r\nb" gives "a" and "b". A null string becomes
            // an empty array.
            var files = argNotification.GetFileNames()?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            NotifyStatusChanges(files ?? new string[0]);
        }

        /// <summary>
        /// Only checked file items are returned; checked folders add nothing themselves. With no
        /// project roots the result is empty.
        /// </summary>
        public IVcsFileNames GetSelectedFiles()
        {
            var selectedFiles = Container.Resolve<IVcsFileNames>();

            // Every project root is walked, so checked files of all shown projects are returned.
            foreach (var item in ProjectItems.SelectMany(r => r.SelfAndDescendants()).Where(item => item.IsChecked))
            {
                if (item.IsFile)
                {
                    selectedFiles.Add(item.FullPath);
                }
            }

            return selectedFiles;
        }

        private void InitializeCommands()
        {
            OKCommand = new RelayCommand<object>(x => OKCommandExecute());
            AlternativeOKCommand = new RelayCommand<object>(x => AlternativeOKCommandExecute());
            CancelCommand = new RelayCommand<object>(x => CancelCommandExecute());
            // The command can run only while at least one project tree is shown.
            SelectProjectDocumentsCommand = new RelayCommand<object>(SelectProjectDocumentsCommandAction, _ => Root != null);
        }

        private void AlternativeOKCommandExecute()
        {
            // Push is switched off before the result is set, so OnDialogResultSet handlers already
            // see IsPushAvailable as false.
            IsPushAvailable = false;
            DialogResult = true;
        }

        private void SelectProjectDocumentsCommandAction(object obj)
        {
            if (vcsProjectService != null && Root != null &&
                !string.IsNullOrEmpty(ProjectFullPath))
            {
                // Items of the first tree that belong to the project at ProjectFullPath are
                // checked. Nothing is unchecked, so earlier user choices stay.
                foreach (var item in Root.SelfAndDescendants().Where(t => vcsProjectService.IsDocumentInProject(ProjectFullPath, t.FullPath)))
                {
                    item.IsChecked = true;
                }
            }
        }

        private void OKCommandExecute()
        {
            DialogResult = true;
        }

        private void CancelCommandExecute()
        {
            DialogResult = false;
        }

        private void RefreshProjectItems()
        {
            // With no projects the method returns before clearing, so ProjectItems keeps whatever
            // it held before.
            if(Projects == null || !Projects.Any())
                return;

            bool first = false;
            ProjectItems.Clear();
            foreach (var projectInfo in Projects)
            {
                var container = GetItemsForDisplay(projectInfo);

                // Update dialogs only enable updating and leave IsCommitAvailable as it was.
                if (DialogType == DialogType.Update)
                {
                    IsUpdateAvailable = true;
                }
                else
                {
                    // With push offered, only the first project's files decide whether commit is
                    // available. For each later project, and whenever push is off, the else branch
                    // sets commit to true.
                    if (IsPushAvailable && !first)
                    {
                        // A file allows commit unless its status holds evUnknown and nothing
                        // besides evCheckedOut and evUnknown. For example, {evCheckedOut} gives
                        // true because there is no evUnknown, while {evUnknown, evCheckedOut}
                        // gives false.
                        IsCommitAvailable = container.Files.Any(model =>
                        {
                            var status = model.Status.GetValues();
                            var statusCond = status.Any(s => s != TVCSStatus.evCheckedOut && s != TVCSStatus.evUnknown);
                            var got = !status.Contains(TVCSStatus.evUnknown);
                            return statusCond || got;
                        });
                        IsShowCommentSection = IsCommitAvailable;
                        first = true;
                    }
                    else
                    {
                        IsCommitAvailable = true;
                    }
                }

                // Two files whose names differ only in letter case make ToDictionary throw
                // ArgumentException.
                var dict = container.Files.ToDictionary(model => model.FullName, model => model, StringComparer.OrdinalIgnoreCase);
                // Each full name must start with the project folder and one separator. For folder
                // C:\P and file C:\P\a\b.txt the relative path is a\b.txt.
                var relativePathes = dict.Keys.Select(i => i.Substring(projectInfo.ProjectFolder.Length + 1));
                var items = treeBuilder.BuildTree(relativePathes, projectInfo.ProjectFolder);

                var root = new TreeItem
                {
                    Name = projectInfo.ProjectFolder,
                    FullPath = projectInfo.ProjectFolder,
                    ChildItems = items
                };
                // Reversing the walk puts children before their parents when the walk lists
                // parents first, so the folder branch below reads flags its children already have.
                // ToDictionary throws if two items share a FullPath.
                treeItems = root.SelfAndDescendants().Reverse().ToDictionary(item => item.FullPath, item => item);
                treeItems.Values.ForEach(x =>
                {
                    FileModel fileModel;
                    dict.TryGetValue(x.FullPath, out fileModel);
                    if (fileModel != null)
                    {
                        x.Icon = fileModel.Icon;
                        x.Status = fileModel.StatusString;
                        x.SortPriority = 1;
                        x.IsFile = true;
                        x.IsInProject = vcsProjectService.IsDocumentInProject(projectInfo.ProjectFullPath, x.FullPath);
                        // A file starts checked when it belongs to the project or when its status
                        // includes evUntracked.
                        x.IsChecked = x.IsInProject || fileModel.Status.ContainsValue(TVCSStatus.evUntracked);
                    }
                    else
                    {
                        x.SortPriority = 0;
                        x.IsInProject = x.ChildItems.Any(item => item.IsInProject);
                        // All on an empty child list is true, so a folder with no children starts
                        // checked.
                        x.IsChecked = x.ChildItems.All(item => item.IsChecked);
                    }

                    // Only items in the project, or folders holding such items, start expanded.
                    x.IsExpanded = x.IsInProject;
                });
                // A project whose tree has no children is not shown at all.
                if (root.ChildItems.Any())
                {
                    ProjectItems.Add(root);
                }
            }
        }

        public bool IsPushAvailable { get; set; }

        public bool IsUpdateAvailable { get; set; }

        public bool IsFileSelectionAvailable
        {
            get { return IsUpdateAvailable || IsCommitAvailable; }
        }

        /// <summary>
        /// The project folder's own files are listed first, then each top-level folder is filled
        /// recursively. A folder's path is recorded in Folders only if files were found somewhere
        /// beneath it.
        /// </summary>
        private DisplayItemsContainer GetItemsForDisplay(IVcsProjectInfo projectInfo)
        {
            FilesProvider provider = GetFilesProvider();
            // The project root and the subfolders below are listed with the project's own path.
            ICollection<FileModel> files = provider(projectInfo.ProjectFolder, HideProjectFilesNotInProject, projectInfo.ProjectFullPath);
            var container = new DisplayItemsContainer(true);
            container.Files.AddRange(files);
            foreach (var folder in vcsFolderService.GetFolders(projectInfo.ProjectFolder, true))
            {
                if (FillSubFolders(folder, container, provider, projectInfo.ProjectFullPath))
                {
                    container.Folders.Add(folder.Path);
                }
            }
            return container;
        }

        /// <summary>
        /// Returns true when this folder or any folder below it yields at least one file. Every
        /// file found is added to the shared container along the way.
        /// </summary>
        private bool FillSubFolders(FolderModel folder, DisplayItemsContainer container, FilesProvider provider, string projectFullPath)
        {
            bool any = FillSubFiles(folder.Path, container, provider, projectFullPath);
            // The filter calls FillSubFolders for each subfolder as the loop runs, so every
            // subfolder is walked and fills the container. Only subfolders that yielded files are
            // linked into folder.Folders.
            foreach (FolderModel subfolder in vcsFolderService.GetFolders(folder.Path, true).Where(sf => FillSubFolders(sf, container, provider, projectFullPath)))
            {
                folder.Folders.Add(subfolder);
                any = true;
            }
            return any;
        }

        private bool FillSubFiles(string folder, DisplayItemsContainer container, FilesProvider provider, string projectFullPath)
        {
            // The same hide setting and project path are passed to the provider at every depth.
            var subfiles = provider(folder, HideProjectFilesNotInProject, projectFullPath);
            container.Files.AddRange(subfiles);
            return subfiles.Any();
        }

        public void Dispose()
        {
            notificationHandler?.Dispose();
        }

        /// <summary>
        /// Because this is a struct, each copy passed down to FillSubFolders holds the same two
        /// list references, so files added deeper land in the caller's container. A default
        /// instance has null lists, which is why the bool constructor creates them.
        /// </summary>
        private struct DisplayItemsContainer
        {
            public DisplayItemsContainer(bool init) : this()
            {
                Files = new List<FileModel>();
                Folders = new List<string>();
            }

            public List<FileModel> Files { get; set; }

            public List<string> Folders { get; set; }
        }

        /// <summary>
        /// Lists the files of one folder, given whether files outside the project at
        /// projectFullPath should be hidden.
        /// </summary>
        private delegate ICollection<FileModel> FilesProvider(string folder, bool hideNotInProject, string projectFullPath);
    }
}
