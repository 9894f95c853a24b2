/*
 * Drives the dialog for choosing a folder inside a design vault, or creating one there, to import
 * into version control. Selecting a vault rebuilds the folder tree from the vault's listing,
 * selects its single root and checks the vault's URL protocol, which sets whether OK is allowed.
 * Selecting a folder fills in its subfolders the first time. Creating a folder adds an editable
 * child with a free name. OK and Cancel set DialogResult, which raises OnDialogResultSet, and
 * callers then read the chosen path with GetSelectedPath.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;

using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Tree;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Tree;
using Melnotro.VersionControl.Wpf.Properties;

using DXP;

using RT_AnalyticsMonitorInterface;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public partial class ImportToVcsViewModel : NotifyPropertyChangedBase, IImportToVcsViewModel, IDialogViewModel
    {
        /// <summary>
        /// URL schemes accepted for the vault, compared without regard to case; any other scheme,
        /// an SSH address or a path with no scheme shows an error and blocks OK.
        /// </summary>
        private static readonly string[] supportedVCSProtocols = new[] { "HTTP", "HTTPS", "FILE" };

        private readonly ITreeBuilderService<TreeItem> treeBuilderService;
        private readonly IClient client;
        private readonly IVcsPreferences vcsPreferences;
        private readonly IVcsProviderManager vcsProviderManager;
        private readonly IFileSystemService fileSystemService;



        /// <summary>
        /// Holds one root item for the selected vault, which Root reads; it is empty until the
        /// first Refresh.
        /// </summary>
        public ObservableCollection<TreeItem> DesignRepositoryFolders { get; set; } = new ObservableCollection<TreeItem>();
        public ObservableCollection<Repository> DesignVaults { get; set; } = new ObservableCollection<Repository>();
        /// <summary>
        /// The DialogResult setter invokes this directly, so a handler must be attached before OK
        /// or Cancel runs.
        /// </summary>
        public event EventHandler<WpfServerDialogResultArgs> OnDialogResultSet;

        public ImportToVcsViewModel(IClient client, ITreeBuilderService<TreeItem> treeBuilderService, IVcsPreferences vcsPreferences, IVcsProviderManager vcsProviderManager, IFileSystemService fileSystemService)
        {
            this.treeBuilderService = treeBuilderService;
            this.client = client;
            this.vcsPreferences = vcsPreferences;
            this.vcsProviderManager = vcsProviderManager;
            this.fileSystemService = fileSystemService;
            // Commands are created before the vault list is filled, so they exist if filling the
            // list selects a vault and runs Refresh.
            InitializeCommands();
            FillDesignVaults();
        }

        public bool IsInEditMode
        {
            get { return isInEditMode; }
            set { Set(ref isInEditMode, value); }
        }

        public TreeItem SelectedFolder
        {
            get { return selectedFolder; }
            set
            {
                // Work runs only when the selection actually changes, since Set returns false for
                // the same item.
                if (Set(ref selectedFolder, value))
                {
                    // Subfolders load lazily, only for a folder with no children that has not been
                    // listed yet. For items "A\B\x.SchDoc" and "y.PcbDoc" the directory names are
                    // "A\B" and an empty string. The empty one is dropped, so only "A\B" goes to
                    // BuildTree under this folder's path.
                    if (selectedFolder != null && !selectedFolder.ChildItems.Any() && !selectedFolder.IsLinked)
                    {
                        IVcsFileNames vaultContent = SelectedDesignVault.GetProvider().ListRepository(SelectedDesignVault.FullPath, selectedFolder.FullPath, false);
                        IEnumerable<string> folders = Enumerable.Range(0, vaultContent.GetCount()).Select(i => Path.GetDirectoryName(vaultContent.GetItems(i))).Where(folder => !String.IsNullOrEmpty(folder)).Distinct();
                        foreach (TreeItem leaf in treeBuilderService.BuildTree(folders, selectedFolder.FullPath))
                        {
                            selectedFolder.ChildItems.Add(leaf);
                        }

                        // post factum tag that we've linked nested content
                        selectedFolder.IsLinked = true;
                        selectedFolder.IsExpanded = true;
                    }

                    // IsReadOnly and IsAllowEditing derive from the selection, so the view is told
                    // they changed. Editing ends whenever the selection moves.
                    OnPropertyChanged(nameof(IsReadOnly));
                    OnPropertyChanged(nameof(IsAllowEditing));
                    IsInEditMode = false;
                }
            }
        }

        public bool IsReadOnly
        {
            // Only folders created in this dialog (IsNew) can be renamed. With no selection the
            // tree is not read-only.
            get { return SelectedFolder != null && !SelectedFolder.IsNew; }
        }

        public bool IsAllowEditing
        {
            get { return !IsReadOnly; }
        }

        public TreeItem FocusedFolder
        {
            get { return focusedFolder; }
            set { Set(ref focusedFolder, value); }
        }

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                // The event fires only when the value changes, so setting true twice closes once.
                if (Set(ref dialogResult, value))
                {
                    OnDialogResultSet(this, new WpfServerDialogResultArgs(value));
                }
            }
        }

        public Repository SelectedDesignVault
        {
            get { return selectedDesignVault; }
            set
            {
                if (Set(ref selectedDesignVault, value))
                {
                    // Switching vaults replaces the whole tree.
                    Refresh();
                }
            }
        }

        public ICommand OKCommand { get; protected set; }
        public ICommand CancelCommand { get; protected set; }
        public ICommand ShowPreferencesCommand { get; protected set; }
        public ICommand CreateNewFolderCommand { get; protected set; }

        public string ProjectName { get; set; }

        public bool AllowChangeVault
        {
            get => allowChangeVault;
            set => Set(ref allowChangeVault, value);
        }
        /// <summary>
        /// Refresh sets this from the protocol check. It raises no change notice, so Refresh
        /// refreshes OK's state itself.
        /// </summary>
        public bool AllowProceed { get; set; }

        protected TreeItem Root => DesignRepositoryFolders.FirstOrDefault();

        /// <summary>
        /// Full paths are recomputed first, so renamed new folders count. The root's name prefix
        /// and any leading separators are stripped. Example: root "Vault" and selection
        /// "Vault\Projects\Board" give "Projects\Board", and selecting the root gives an empty
        /// string. This needs Refresh to have built a root and throws when nothing is selected.
        /// </summary>
        public string GetSelectedPath()
        {
            Root.UpdateFullPath(true);
            var selected = SelectedFolder;

            if (selected?.FullPath == null)
            {
                throw new InvalidOperationException("Folder is not selected");
            }

            return selected.FullPath.Substring(Root.Name.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public void SetSelectedRepository(Repository repository)
        {
            // Matching on FullPath without regard to case reuses the listed instance, so the
            // selection is an item of DesignVaults. An unknown vault is appended, then selected.
            var existing = DesignVaults.FirstOrDefault(r => r.FullPath.Equals(repository.FullPath, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                SelectedDesignVault = existing;
            }
            else
            {
                DesignVaults.Add(repository);
                SelectedDesignVault = repository;
            }
        }

        public void CreateProjectFolder()
        {
            // Execute is called directly, so the command's CanExecute test is not applied here.
            CreateNewFolderCommand.Execute(null);
        }

        protected virtual void InitializeCommands()
        {
            Predicate<object> checkGitDesignVaultType = x => SelectedDesignVault != null && SelectedDesignVault.ProviderType == TProviderType.GIT;

            // OK needs a tree, a selection and a supported protocol, and the selection must not be
            // the root. Git vaults are the exception and may use the root itself.
            OKCommand = new RelayCommand<object>(x => OKCommandExecute(), (x) => Root != null && SelectedFolder != null && AllowProceed && (Root != SelectedFolder || checkGitDesignVaultType.Invoke(x)));
            CancelCommand = new RelayCommand<object>(x => CancelCommandExecute());
            ShowPreferencesCommand = new RelayCommand<object>(x => ShowPreferencesCommandExecute());
            // New folders cannot be created in Git vaults.
            CreateNewFolderCommand = new RelayCommand<object>(x => CreateNewFolderCommandExecute(), (x) => SelectedFolder != null && !checkGitDesignVaultType.Invoke(x));
        }

        private void CreateNewFolderCommandExecute()
        {
            string projectName = GetSuggestedName(SelectedFolder.ChildItems);

            var newFolder = new TreeItem
            {
                Name = projectName,
                IsExpanded = true,
                IsNew = true
            };
            SelectedFolder.IsExpanded = true;
            SelectedFolder.ChildItems.Add(newFolder);

            // The parent's paths are updated after the add so the new child gets a FullPath before
            // it is selected.
            SelectedFolder.UpdateFullPath();

            // Selecting the new folder runs the SelectedFolder setter, which lists the vault for
            // its path and clears IsInEditMode. Edit mode must therefore be switched on
            // afterwards.
            SelectedFolder = newFolder;
            FocusedFolder = newFolder;
            IsInEditMode = true;
        }

        /// <summary>
        /// ProjectName is preferred if set and unused, then "New Folder", then numbered names.
        /// Example: with no ProjectName and children "New Folder" and "New Folder (1)", the loop
        /// tries (1) and then returns "New Folder (2)". Name matching is case-sensitive, and a null
        /// child list gives "New Folder".
        /// </summary>
        private string GetSuggestedName(IEnumerable<TreeItem> childFolders)
        {
            const string proposedName = "New Folder";

            IEnumerable<string> folderNames = childFolders?.Select(x => x.Name);

            if (folderNames != null)
            {
                if (!string.IsNullOrEmpty(ProjectName) && !folderNames.Contains(ProjectName))
                {
                    return ProjectName;
                }

                if (!folderNames.Contains(proposedName))
                {
                    return proposedName;
                }
            }
            else
            {
                return proposedName;
            }

            int suggestedSuffixNumber = 1;
            string suggestedName;
            do
            {
                suggestedName = $"{proposedName} ({suggestedSuffixNumber})";
                suggestedSuffixNumber++;
            } while (folderNames.Contains(suggestedName));

            return suggestedName;
        }

        private void ShowPreferencesCommandExecute()
        {
            const string SetupCommand = "Client:SetupPreferences";
            const string Preferences = "Server=VersionControl|PageName=RegisteredDesignVaults";
            (client as IProcessLauncher)?.SendMessage(new StringBuilder(SetupCommand), new StringBuilder(Preferences), 0, client.GetCurrentView());
            FillDesignVaults();
        }

        private static TProviderType[] allProviderTypes = Enum.GetValues(typeof(TProviderType)) as TProviderType[];
        protected void OKCommandExecute()
        {
            DialogResult = true;
        }

        private void CancelCommandExecute()
        {
            DialogResult = false;
        }

        protected virtual void Refresh()
        {
            if (SelectedDesignVault == null)
            {
                return;
            }

            // Lists the whole vault from its top, an empty path. The tree's root takes the vault's
            // Path as its name.
            IVcsFileNames vaultContent = SelectedDesignVault.GetProvider().ListRepository(SelectedDesignVault.FullPath, string.Empty, false);
            IEnumerable<string> folders = Enumerable.Range(0, vaultContent.GetCount()).Select(i => Path.GetDirectoryName(vaultContent.GetItems(i))).Distinct();
            ObservableCollection<TreeItem> childItems = treeBuilderService.BuildTree(folders, string.Empty);
            var root = new TreeItem { Name = SelectedDesignVault.Path, ChildItems = childItems, IsExpanded = true };

            DesignRepositoryFolders.Clear();
            DesignRepositoryFolders.Add(root);
            // Selecting the root runs the SelectedFolder setter, which updates read-only state and
            // ends edit mode.
            SelectedFolder = root;

            // The cast needs OKCommand to be a RelayCommand<object>, so an override of
            // InitializeCommands must keep that type.
            AllowProceed = CheckSupportedExternalVcsProtocol();
            ((RelayCommand<object>) OKCommand).RaiseCanExecuteChanged();
        }

        private bool CheckSupportedExternalVcsProtocol()
        {
            // check repository protocol
            var protocol = string.Empty;
            // An https URL yields "https". A local absolute path parses as a file URI, so it
            // yields "file".
            if (Uri.TryCreate(SelectedDesignVault.FullPath, UriKind.Absolute, out var uri))
            {
                protocol = uri.Scheme ?? string.Empty;
            }

            // SSH checkout presents itself with url like 
            // git@github.com:org/repository.git
            // for better support we hardcode
            if (string.IsNullOrEmpty(protocol) && SelectedDesignVault.FullPath.StartsWith("git@"))
            {
                protocol = "SSH";
            }

            // check protocol
            if (!supportedVCSProtocols.Any(p => p.Equals(protocol, StringComparison.OrdinalIgnoreCase)))
            {
                var links = new List<string>();
                // offer a help link if the product provides one
                var url = string.Empty;
                // A help link is offered only when the product info has a non-empty URL under
                // "URLs" for this setting name.
                if ((GlobalVars.Client.ProductInfo()?.TryGetValue("URLs", UsingVersionControlSettingName, out url) ?? false) && !string.IsNullOrEmpty(url))
                {
                    links.Add(Resources.VersionControl_ProtocolNotSupported_LearnMore);
                }

                var message = string.Format(Resources.VersionControl_ProtocolNotSupported, protocol.ToUpper(), string.Join("/", supportedVCSProtocols));

                // ask user to open link
                var result = Utils.RunTaskDialog(string.Empty, message, string.Empty, links, TaskDialogIcon.Error);
                // The first command link is the only link added, so it exists only when the URL
                // was found.
                if (result == TaskDialogResult.CommandLink1)
                {
                    Process.Start(url);
                }

                // log event in analytics if enabled
                var monitor = GlobalVars.Client?.GetClientAPI()?.GetAnalyticsMonitor();
                if (monitor != null && monitor.GetEnabled())
                {
                    var action = string.Empty;
                    // Provider types other than SVN and Git record no analytics event.
                    switch (SelectedDesignVault.ProviderType)
                    {
                        case TProviderType.SVNSVN:
                        case TProviderType.SVNWC:
                            action = "VCS.Svn.commitAttempt";
                            break;
                        case TProviderType.GIT:
                            action = "VCS.Git.ssh.pushAttempt";
                            break;
                    }

                    if (!string.IsNullOrEmpty(action) && monitor != null)
                    {
                        monitor.TrackFeature(action, SelectedDesignVault.FullPath);
                    }
                }

                // Returning false sets AllowProceed false, which keeps OK disabled for this vault.
                return false;
            }

            return true;
        }

        private TreeItem selectedFolder;
        private bool isInEditMode;
        private TreeItem focusedFolder;
        private bool? dialogResult;
        private Repository selectedDesignVault;
        private const string UsingVersionControlSettingName = "UsingVersionControl";
        /// <summary>
        /// Starts true, so the vault can be changed unless a caller turns this off.
        /// </summary>
        private bool allowChangeVault = true;
    }
}
