/*
 * Handles project-level version control commands: adding a workspace project to a vault, checking
 * in, checking out, opening, reverting, updating, locking, unlocking and pushing. Public entry
 * points either gather input through UIService or take it ready-made in the _NoUI overloads. They
 * then act on an IVcsProject created by a provider, invalidate cached status through
 * BackgroundService, and broadcast a VcsNotification. To choose a provider for a workspace
 * project, the code either checks a preferred provider or walks every registered provider. Each
 * check looks at preferences, then an implementing folder found by climbing parent directories,
 * then a metadata folder, and only then calls the slow IsUnderVersionControl. The IVcsManager is
 * resolved from the IoC container on first use under a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using static Melnotro.VersionControl.Contracts.IoC;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
// using ClientDM; -- declared nowhere and nothing of it is used
using DXP;
// using RT_BackgroundService; -- declared nowhere and nothing of it is used
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.DomainServices.CommandHandlers
{
    public partial class VcsProjectCommandHandler : VcsCommandHandlerBase, IVcsProjectCommandHandler
    {
        /// <summary>
        /// Only these five services are kept here; the remaining constructor arguments go to the
        /// base class.
        /// </summary>
        private readonly IDXPWorkSpace dxpWorkSpace;
        private readonly IVcsPreferences vcsPreferences;
        private readonly ISvnDbLibService svnDblibService;
        private readonly IVcsProviderManager vcsProviderManager;
        private readonly IProviderDefinitions vcsProviderDefinitions;

        public VcsProjectCommandHandler(IVcsPreferences vcsPreferences,
            ISvnDbLibService svnDblibService,
            IVcsProviderManager vcsProviderManager,
            IProviderDefinitions vcsProviderDefinitions,
            IDXPWorkSpace dxpWorkSpace,
            IFileSystemService fileSystemService,
            IUIService uiService,
            IClient client,
            INotificationService notificationService,
            IVcsBackgroundService backgroundService)
            : base(backgroundService, notificationService, client, uiService, fileSystemService)
        {
            this.dxpWorkSpace = dxpWorkSpace;
            this.vcsPreferences = vcsPreferences;
            this.svnDblibService = svnDblibService;
            this.vcsProviderManager = vcsProviderManager;
            this.vcsProviderDefinitions = vcsProviderDefinitions;
        }

        /// <summary>
        /// Guards the lazy resolution below so that concurrent first calls resolve IVcsManager only
        /// once.
        /// </summary>
        private readonly object vcsManagerResolveLock = new object();
        private IVcsManager vcsManager;
        /// <summary>
        /// Resolved from the container on first access rather than in the constructor; after that,
        /// the cached instance is returned without resolving again.
        /// </summary>
        private IVcsManager VcsManager
        {
            get
            {
                lock (vcsManagerResolveLock)
                {
                    if (vcsManager == null)
                    {
                        vcsManager = Container.Resolve<IVcsManager>();
                    }
                }
                return vcsManager;
            }
        } 

        /// <summary>
        /// Acts only when VCS is enabled in preferences. It passes an empty folder and an empty
        /// project GUID, unlike RefreshProject, which passes a specific folder and GUID.
        /// </summary>
        public void Reinitialize()
        {
            if (vcsPreferences.IsVcsEnabled())
            {
                BackgroundService.InvalidateDirectoryTree(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// UI variant: forwards an empty comment with the final flag true, selecting the UI path of
        /// DoAddProjectToVCS.
        /// </summary>
        public void AddProjectToVCS(IVcsProject vcsProject, IVcsDesignVault designVault, string projectPath, string vcsPath)
        {
            DoAddProjectToVCS(vcsProject, designVault, projectPath, vcsPath, string.Empty, true);
        }

        /// <summary>
        /// Same as the UI variant, but passes the caller's comment and the final flag false.
        /// </summary>
        public void AddProjectToVCS_NoUI(IVcsProject project, 
            IVcsDesignVault designVault, 
            string projectPath, 
            string vcsPath, 
            string comment)
        {
            DoAddProjectToVCS(project, designVault, projectPath, vcsPath, comment, false);
        }

        /// <summary>
        /// Returns false before creating anything when the path is not a workspace project or no
        /// vault is given. The incoming vcsProject is replaced by one built from the vault's
        /// provider and bound to that workspace project.
        /// </summary>
        public bool AddProjectToVCS_NoUI(IVcsProject vcsProject, IVcsDesignVault designVault, IVcsFileNames fileNames, string localProjectPath, string vcsPath, string comment)
        {
            var project = dxpWorkSpace.DM_GetProjectFromPath(localProjectPath);
            if (project == null || designVault == null)
            {
                return false;
            }

            // CreateVcsProject returns null when the vault's provider is missing or invalid; that
            // null is passed on to CreateProjectOnVcs unchanged.
            vcsProject = CreateVcsProject(designVault, project, localProjectPath);

            var data = new VcsImportData
            {
                Vault = designVault,
                Path = vcsPath
            };
            
            // The files to add and the comment travel together in VcsAddFilesData, and
            // CreateProjectOnVcs's result is returned directly.
            var file = new VcsAddFilesData(fileNames, comment);
            return CreateProjectOnVcs(data, file, project, vcsProject, localProjectPath);
        }

        public void CheckInProject(IVcsProject vcsProject, string stringProject, IVcsFileNames fileNames)
        {
            var fileList = fileNames.List();
            // The commit dialog is chosen by the project's provider type; a null result means it
            // was cancelled, so nothing is checked in.
            var data = UIService.GetCommitProjectData(vcsProject.ProviderType(), stringProject);
            if (data == null)
            {
                return;
            }

            // The keep variant checks in while leaving files checked out. Both branches commit the
            // file list chosen in the dialog, not the fileNames argument.
            if (data.IsKeepCheckOut)
            {
                vcsProject.CheckInKeep(data.FileNames, data.Comment);
            }
            else
            {
                vcsProject.CheckIn(data.FileNames, data.Comment);
            }
            
            // Refresh and notification use the dialog's file list; the GUID is null when the VCS
            // project has no bound workspace project.
            Refresh(vcsProject, data.FileNames);
            SendNotification(VcsNotification.CheckIn, data.FileNames, vcsProject.GetProject()?.DM_ManagedProjectGUID());
        }

        /// <summary>
        /// Returns the local checkout folder, or empty when the dialog is cancelled. The folder is
        /// returned even if the checkout itself fails; only the notification depends on success.
        /// </summary>
        public string CheckoutProject()
        {
            var data = UIService.CollectCheckoutData();

            if (data == null)
            {
                return string.Empty;
            }

            var checkoutPath = data.CheckoutPath;
            // When the chosen folder equals the vault's default working copy (compared
            // case-insensitively), a subfolder is appended. For example, a path within the vault
            // of trunk/Board gives the folder name Board.
            if (checkoutPath.Equals(data.Vault.GetDefaultWorkingCopy(), StringComparison.CurrentCultureIgnoreCase))
            {
                if (!string.IsNullOrEmpty(data.PathWithinVault))
                {
                    var folderName = new DirectoryInfo(data.PathWithinVault).Name;
                    checkoutPath = Path.Combine(checkoutPath, folderName);
                }
                else
                {
                    // With no path within the vault, the name comes from the repository address. A
                    // path ending in segment Proj/ trims to Proj. An address with no path has only
                    // the segment "/", which trims to empty, so the host name is used instead.
                    var repoUri = new Uri(data.Vault.GetRepositoryAddress());
                    var lastSegment = repoUri.Segments.LastOrDefault()?.Trim('/');
                    var repoName = string.IsNullOrEmpty(lastSegment) ? repoUri.Host : lastSegment;
                    checkoutPath = Path.Combine(checkoutPath, repoName);
                }
            }

            // Passes an empty relative path and -1 as the revision; the notification is sent only
            // when the checkout reports success.
            if (CheckoutProject_NoUI(data.Vault, checkoutPath, data.PathWithinVault, string.Empty, -1))
            {
                SendNotification(VcsNotification.Checkout, checkoutPath);
            }

            return checkoutPath;
        }

        /// <summary>
        /// Convenience overload with null subject and server GUIDs, so the share-project step below
        /// is skipped.
        /// </summary>
        public bool CheckoutProject_NoUI(IVcsDesignVault designVault, string localPath, string path, string relPath, int revisionID)
        {
            return CheckoutProject_NoUI(designVault, null, null, localPath, path, relPath, revisionID);
        }
        
        /// <summary>
        /// Returns false when the vault is null, its provider is missing or invalid, or the
        /// provider cannot create a project.
        /// </summary>
        public bool CheckoutProject_NoUI(IVcsDesignVault designVault, string subjectGuid, string serverGuid, string localPath, string path, string relPath, int revisionID)
        {
            var provider = designVault?.GetProvider();
            if (provider == null || !provider.GetValid())
            {
                return false;
            }

            var vcsProject = provider.CreateProject();
            if (vcsProject == null)
            {
                return false;
            }

            (vcsProject as ICloudVCSVcsProject)?.SetBaseRevisionNumber(revisionID);

            // Both GUIDs must be non-empty and the project must report the VcsShareProject
            // service. The object is then re-queried as IVcsShareProject through the dispatch
            // helper before the GUIDs are set.
            if (!String.IsNullOrEmpty(subjectGuid) && !String.IsNullOrEmpty(serverGuid)
                && vcsProject is ISupportService && ((ISupportService)vcsProject).SupportsService("VcsShareProject"))
            {
                var shareProj = DxpSdkLibrary.GetHardInterfaceByDispatch<IVcsShareProject>(vcsProject);
                shareProj.SetSubjectGUID(subjectGuid);
                shareProj.SetServerGUID(serverGuid);
            }

            // Assume an empty result means success
            var result = vcsProject.CheckoutProject(designVault, path, localPath, relPath);
            return string.IsNullOrEmpty(result);
        }
        
        private void CheckProjectModified(string projectPath)
        {
            // calling SaveManagedObject with SaveToServer=False tricks eSim
            // to do a check if the project is modified or not!
            var route = "WorkspaceManager:SaveManagedObject";
            // Builds the message-router parameters as pipe-separated Key=Value pairs, e.g.
            // ProjectFullPath=X:\Proj\Board.prj|SaveToServer=False.
            var parameters = "ProjectFullPath=" + projectPath + "|SaveToServer=False";
            Utils.MessageRouterSendCommandToModule(route, parameters);
        }

        /// <summary>
        /// Keeps only files for which the background status query returns no values; any file with
        /// at least one status value is left out.
        /// </summary>
        private IVcsFileNames GetFilesToAdd(IVcsProject vcsProject, string projectPath, List<string> filesToCommit)
        {
            var fileNames = new VcsFileNames();
            foreach (var filePath in filesToCommit)
            {
                if (!BackgroundService.BackgroundGetStatus(vcsProject, filePath).GetValues().Any())
                {
                    fileNames.Add(filePath);
                }
            }
            return fileNames;
        }

        public IVcsProject CreateProject(IVcsProvider provider, IDXPProject project)
        {
            // The workspace's free-documents project never gets a VCS project; null is returned.
            if (project == dxpWorkSpace.DM_FreeDocumentsProject())
            {
                return null;
            }

            // A null provider makes GetValidProjectProvider search all registered providers; null
            // here means none qualified.
            var validProvider = GetValidProjectProvider(project, provider);
            if (validProvider == null)
            {
                return null;
            }

            var vcsProject = validProvider.CreateProject();
            // Binds both directions, so the workspace project can later return this VCS project
            // through DM_GetVCSProject.
            vcsProject.SetProject(project);
            project.DM_SetVCSProject(vcsProject);

            return vcsProject;
        }
        
        public void OpenProject(IVcsProject vcsProject, string projectFullPath, bool isInitialOpen)
        {
            if (vcsProject == null)
            {
                return;
            }

            var provider = vcsProviderManager.GetProviderByType(vcsProject.ProviderType());
            // Returns early for an unknown or invalid provider, or for the literal path Free
            // Documents (compared case-insensitively).
            if (provider == null || !provider.GetValid() || "Free Documents".Equals(projectFullPath, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            if (isInitialOpen)
            {
                // Persisted VCS state is read from the project file only on the initial open;
                // later calls keep the in-memory state.
                vcsProject.LoadFromFile(projectFullPath);
            }

            // Defaults the local root to the project's parent folder with a trailing separator,
            // e.g. X:\Work\Board\Board.prj gives X:\Work\Board\.
            if (string.IsNullOrEmpty(vcsProject.GetLocalProj()))
            {
                var parentFolder = FileSystemService.GetParentFolder(projectFullPath);
                vcsProject.SetLocalProj(EnsureEndsWithDirectorySeparator(parentFolder));
            }

            // The getters will return false for IsValid on Vault initialization, but will return true after vcsProject.OpenProject() instead, to perform the online connection.
            // Meanwhile, the value for GetUseCommit is map to the same registry key as the value of GetAutoConnect. 
            if (provider.GetAutoConnect() || !String.IsNullOrEmpty(vcsProject.GetProjectName()) || vcsProject.GetUseCommit())
            {
                vcsProject.OpenProject();
            }

            // reset Disconnect project or wrong repository name
            if (!vcsProject.GetConnected())
            {
                vcsProject.SetProjectName(string.Empty);
                vcsProject.SetAuxProj(string.Empty);
            }
            
            // State is written back to the project file on every open that passes the early
            // checks, including names cleared after a failed connection.
            vcsProject.SaveToFile(projectFullPath);
        }

        public void RevertToRevision(IVcsProject2 project, string revision)
        {
            // The project must be non-null and the revision non-empty. The same object must also
            // implement IVcsProject, because the path and GUID are read through that interface.
            if (project == null)
                throw new ArgumentNullException(nameof(project));

            if (string.IsNullOrEmpty(revision))
                throw new ArgumentException($"{revision} can't be null or empty",nameof(revision));

            // explicit cast to check if implementation supports IVcsProject as well
            var projectBase = project as IVcsProject;
            if (projectBase == null)
            {
                throw new ArgumentException($"IVcsProject2 implementation must support IVcsProject as well");
            }

            // Path and GUID are read before the revert, then used for the whole-project refresh
            // and the notification.
            var internalProject = projectBase.GetProject();
            var projectPath = internalProject?.DM_ProjectFullPath();

            project.RevertToRevision(revision);
            RefreshEntireProject(projectPath);

            SendNotification(VcsNotification.RevertToRevision, projectPath, internalProject?.DM_ManagedProjectGUID());
        }

        public void RefreshProject(IVcsProject project, string projectPath)
        {
            if (project == null)
                return;

            (project as IVcsProject3)?.TestConnection(false);

            var internalProject = project.GetProject();
            // Without a bound workspace project, only the folder of the given path is invalidated.
            var filesToRefresh = internalProject == null ? new List<string> { projectPath } : GetFilesToRefresh(internalProject, projectPath);

            // Distinct ensures each folder is invalidated once, even when many documents share it.
            // Each call is tagged with the project GUID.
            var folders = filesToRefresh.Select(filePath => FileSystemService.GetParentFolder(filePath)).Distinct();
            var projectGuid = internalProject?.DM_ManagedProjectGUID();
            foreach (var folder in folders)
            {
                BackgroundService.InvalidateDirectoryTree(folder, projectGuid);
            }
        }

        public void UpdateProject(IVcsProject project, string projectPath, IVcsFileNames fileNames)
        {
            if (project == null)
                return;

            IVcsFileNames updateFiles;
            // Non-Git providers let the user pick files in the update dialog, and cancelling
            // aborts. Git always updates the project file path alone and returns if no path is
            // known.
            if (project.ProviderType() != TProviderType.vcsGit)
            {
                var data = UIService.CollectProjectFiles(projectPath, false, DialogType.UpdateProject,
                    project.ProviderType(), false);
                if (data == null)
                    return;

                updateFiles = data.FileNames;
            }
            else
            {
                var projectFullPath = project.GetProject()?.DM_ProjectFullPath();
                if (String.IsNullOrEmpty(projectFullPath))
                    return;

                updateFiles = new VcsFileNames();
                updateFiles.Add(projectFullPath);
            }

            Update(project, updateFiles);
        }

        public void Lock(IVcsProject project, IVcsFileNames documents, string comment)
        {
            if (project == null)
                return;

            // Locking runs only when the provider allows the lock command, but the status refresh
            // runs either way; a null comment becomes empty.
            if (CanExecuteCommand(project, TVcsCommand.vcsCommandPOLLOCK))
            {
                project.Lock(documents, comment ?? string.Empty);
            }

            Refresh(project, documents);
        }

        public void Unlock(IVcsProject project, IVcsFileNames documents)
        {
            if (project == null)
                return;

            // Mirrors Lock using the unlock command; documents are refreshed even when unlocking
            // is not allowed.
            if (CanExecuteCommand(project, TVcsCommand.vcsCommandPOUNLOCK))
            {
                project.Unlock(documents);
            }

            Refresh(project, documents);
        }

        public void Update(IVcsProject project, IVcsFileNames documents)
        {
            if (project == null)
                return;

            // Runs the update with UI. Afterwards either the whole project folder or only the
            // given documents are refreshed, and the Update notification is sent once on either
            // path.
            project.Update(documents, false); // noUI = false

            // If the project is pulled from a Git host provider, then any action on the project will cause it to be re-pathed to its local repository, 
            // including Pull, which is basically a Fetch+Update on the local repository. This is a problem in case of a Project, because the user 
            // is not aware that, once a project is pulled it must be re-opened in order to have VCS tracking referencing its new destination (the local repository).
            if (project.ProviderType() == TProviderType.vcsGit && documents.GetCount() > 0)
            {
                // Only the first document is used to locate the owning project.
                var filePath = documents.GetItems(0);
                if (RefreshEntireProject(filePath))
                {
                    // Skip selective refresh of individual documents here, because the entire project was 'refreshed' above
                    SendNotification(VcsNotification.Update, documents, project.GetProject()?.DM_ManagedProjectGUID());
                    return; 
                }
            }

            // Filtered refresh of individual documents, in case the documents are not part of a project
            Refresh(project, documents);
            SendNotification(VcsNotification.Update, documents, project.GetProject()?.DM_ManagedProjectGUID());
        }

        private List<string> GetFilesToRefresh(IDXPProject project, string projectPath)
        {
            var list = new List<string>();
            // The drive string becomes a prefix filter, so documents on another drive are left out
            // of the refresh.
            var drive = FileSystemService.GetDrive(projectPath);
            var logicalDocuments = GetLogicalDocumentsFolders(project, drive);
            var generatedDocuments = GetGeneratedDocumentsFolders(project, drive);

            // Order: the project path first, then logical documents, then generated documents;
            // duplicates are removed later by folder.
            list.Add(projectPath);
            list.AddRange(logicalDocuments);
            list.AddRange(generatedDocuments);

            return list;
        }

        private IEnumerable<string> GetLogicalDocumentsFolders(IDXPProject project, string rootDrive)
        {
            // Enumerates indexes 0 to count-1 through the project's indexed accessor; a count of 0
            // gives an empty sequence.
            return FilterDocuments(Enumerable.Range(0, project.DM_LogicalDocumentCount()).Select(project.DM_LogicalDocuments), rootDrive);
        }

        private IEnumerable<string> GetGeneratedDocumentsFolders(IDXPProject project, string rootDrive)
        {
            return FilterDocuments(Enumerable.Range(0, project.DM_GeneratedDocumentCount()).Select(project.DM_GeneratedDocuments), rootDrive);
        }

        private IEnumerable<string> FilterDocuments(IEnumerable<IDXPDocument> documents, string rootDrive)
        {
            // Filters with a plain StartsWith on the full path, which is case-sensitive and uses
            // the current culture.
            return documents.Select(x => x.DM_FullPath()).Where(x => x.StartsWith(rootDrive));
        }

        [Obsolete("This functionality will be ported from ClientDM.dll DM_VersionControl module so it can be availbale in Version Control DLL")]
        private void ReinitializeOwnedProjects(IDXPProject project)
        {
            // Recurses depth-first: each owned project gets a VCS project through VcsManager, then
            // its own owned projects are processed. This is also where VcsManager is first
            // resolved.
            int projectCount = project.DM_OwnedProjectCount();
            for (int i = 0; i < projectCount; i++)
            {
                var ownedProject = project.DM_OwnedProjects(i);
                VcsManager.CreateVcsProject(ownedProject, ownedProject.DM_ProjectFullPath());
                ReinitializeOwnedProjects(ownedProject);
            }
        }

        private IVcsProject CreateVcsProject(IVcsDesignVault vault, IDXPProject dxpProject, string projectPath)
        {
            // Unlike CreateProject, this uses the vault's provider directly without provider
            // discovery, and it stores the local project path as the project name.
            var provider = vault.GetProvider();
            if (provider == null || !provider.GetValid())
            {
                return null;
            }

            var vcsProject = provider.CreateProject();
            vcsProject.SetProjectName(projectPath);
            vcsProject.SetProject(dxpProject);
            dxpProject.DM_SetVCSProject(vcsProject);
            return vcsProject;
        }

        public IVcsProject GetVcsProjectFromPath(string path)
        {
            // Lookup order: an SVN database library path returns the working-folder project at
            // once, without the connected check. Otherwise the document's project is tried, then a
            // project at that path, then the focused project.
            IVcsProject vcsProject = null;

            if (!string.IsNullOrEmpty(path))
            {
                if (svnDblibService.IsSvnDblibPath(path))
                {
                    return svnDblibService.GetWorkingFolderVCSProject();
                }

                var dxpProject =  dxpWorkSpace.DM_GetDocumentFromPath(path)?.DM_Project() ?? dxpWorkSpace.DM_GetProjectFromPath(path) ?? dxpWorkSpace.DM_FocusedProject();
                vcsProject = dxpProject?.DM_GetVCSProject() as IVcsProject; 
            }

            // A null or empty path, a missing VCS project, or a disconnected one all yield null.
            if (vcsProject == null || !vcsProject.GetConnected())
            {
                return null;
            }

            return vcsProject;
        }

        public void Push(IVcsProject vcsProject, string projectFile)
        {
            // Stops before anything else without the editor license or write access.
            if (!CheckUsingEditorLicense())
                return;
            
            if (!CheckWriteAccessRights(vcsProject))
                return;

            // The assumption at this point is that pushing is only relevant for distributed version controls, e.g. Git
            var gitVcsProject = vcsProject as IGitVcsProject;
            if (gitVcsProject != null)
            {
                gitVcsProject.Push();
                
                // The notification's file list holds only the project file.
                var commitData = new VcsFileNames();
                commitData.Add(projectFile);
                SendNotification(VcsNotification.Push, commitData, vcsProject.GetProject()?.DM_ManagedProjectGUID());
            }
            
            // VNTD-106: Regardless of the result, refresh the tree state in case one of the underlying commits was successful.
            RefreshEntireProject(projectFile);
        }

        public int GetAheadCount(IVcsProject vcsProject)
        {
            var gitProject = GetGitVcsProject(vcsProject);
            // Falls back to 0 when the dispatch lookup finds no Git interface; GetBehindCount
            // below follows the same rule.
            return gitProject == null ? 0 : gitProject.GetAheadCount();
        }

        public int GetBehindCount(IVcsProject vcsProject)
        {
            var gitProject = GetGitVcsProject(vcsProject);
            return gitProject == null ? 0 : gitProject.GetBehindCount();
        }

        /// <summary>
        /// Unlike Push's plain cast, this queries IGitVcsProject through the dispatch helper.
        /// </summary>
        private IGitVcsProject GetGitVcsProject(IVcsProject vcsProject) => DxpSdkLibrary.GetHardInterfaceByDispatch<IGitVcsProject>(vcsProject);

        private bool RefreshEntireProject(string projectFile)
        {
            // Finds the project that owns the file, else the project at that path. Its whole
            // folder tree is invalidated with an empty GUID. Returns false when no project path is
            // found, so Update can fall back to a per-document refresh.
            var project = Utils.GetProjectOfDocument(projectFile) ?? dxpWorkSpace.DM_GetProjectFromPath(projectFile);
            var projectPath = project?.DM_ProjectFullPath();
            if (!string.IsNullOrEmpty(projectPath))
            {
                BackgroundService.InvalidateDirectoryTree(FileSystemService.GetParentFolder(projectPath), string.Empty);
                return true;
            }

            return false;
        }
 
        private IVcsProvider GetValidProjectProvider(IDXPProject project, IVcsProvider preferredProvider)
        {
            // A project path with no directory part gives null or empty, which rejects every
            // provider.
            var projectDirectory =  Path.GetDirectoryName(project.DM_ProjectFullPath());
            if (string.IsNullOrEmpty(projectDirectory))
            {
                return null;
            }

            // A supplied provider is validated on its own; if it fails, null is returned without
            // trying the other providers.
            if (preferredProvider != null)
            {
                if (!IsValidProjectProvider(project, preferredProvider, projectDirectory))
                {
                    return null;
                }

                return preferredProvider;
            }

            // Search order follows vcsProviderManager.Providers, and the first provider that
            // validates wins.
            foreach (var p in vcsProviderManager.Providers)
            {
                if (IsValidProjectProvider(project, p, projectDirectory))
                {
                    return p.VcsProvider;
                }
            }
            
            return null;
        }
       
        private bool IsValidProjectProvider(IDXPProject project, NativeProvider provider, string projectPath)
        {
            // Checks run from cheapest to costliest: the enabled preference, then the upward
            // implementing-folder search, then the overload below.
            if (!vcsPreferences.GetProviderEnabled(provider.Metadata.ProviderType))
            {
                return false;
            }

            if (!HasImplementingFolder(provider, projectPath))
            {
                return false;
            }

            // Implementing folders must point to same project, i.e. project must be under the version control of provider
            return IsValidProjectProvider(project, provider.VcsProvider, projectPath);
        }

        private bool IsValidProjectProvider(IDXPProject project, IVcsProvider provider, string projectPath)
        {
            // The enabled flag is found by looking up the provider's name in the provider
            // definitions.
            if (!vcsPreferences.GetProviderEnabled(vcsProviderDefinitions.GetProviderByName(provider.GetName()).ProviderType))
            {
                return false;
            }

            // consider V2 IVcsProviders which overwrite IsUnderVersionControl
            var vcsProvider2 = provider as IVcsProvider2;
            // A metadata folder directly inside the project directory is accepted without asking
            // the provider; if it is absent, the check falls through.
            if (vcsProvider2 != null && !string.IsNullOrEmpty(vcsProvider2.GetMetadataPath()))
            {
                if (Directory.Exists(Path.Combine(projectPath, vcsProvider2.GetMetadataPath())))
                {
                    return true;
                }
            }

            // otherwise check with the provider if the directory is managed via under versions control.
            // NOTE: this call is VERRRY slow in some cases
            return provider.IsUnderVersionControl(projectPath);
        }

        private bool HasImplementingFolder(NativeProvider provider, string path)
        {
            // A project directory that does not exist never qualifies.
            if (!Directory.Exists(path))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(provider.Metadata.ImplementingFolder))
            {
                // Sometimes project has just been renamed or it has some class files from other folder hierarchies differrent from current folder,
                // so we must search upwards for implementing folder in all parent destinations until it is found. If it is not found then project
                // is not under version control

                var pathParent = path;
                // Climbs from the path through each parent. Path.GetFullPath of child plus ".."
                // gives the parent, and at the root the parent equals the child, which ends the
                // loop. E.g. X:\A\B checks X:\A\B, then X:\A, then X:\.
                for (var pathChild = string.Empty; pathChild != pathParent; pathParent = Path.GetFullPath(Path.Combine(pathChild, "..")))
                {
                    pathChild = pathParent;

                    if (Directory.Exists(Path.Combine(pathChild, provider.Metadata.ImplementingFolder)))
                    {
                        return true;
                    }
                }
                
                return false;
            }

            // in case the Implementing folder is not used for validation (like for Svn where this depends on its version)
            // we proceed with further validation
            return true;
        }

        private string EnsureEndsWithDirectorySeparator(string path)
        {
            // Only Path.DirectorySeparatorChar is checked, e.g. X:\Work\Board becomes
            // X:\Work\Board\.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path + Path.DirectorySeparatorChar.ToString();
            }
            return path;
        }

        /// <summary>
        /// Maps a provider type to a name such as Project.Git.CommitAndPush or Project.SVN.Commit.
        /// The vcsSynergySCM case returns a fixed name that ignores withPush, and unlisted types
        /// return empty.
        /// </summary>
        private string LookupPerformanceFeatureName(TProviderType providerType, bool withPush)
        {
            string name;
            switch (providerType)
            {
                case TProviderType.vcsCVS:
                    name = "CVS";
                    break;
                case TProviderType.vcsSVN:
                    name = "SVN";
                    break;
                case TProviderType.vcsCloudVCS:
                    name = "CloudVCS";
                    break;
                case TProviderType.vcsSharpSVN:
                    name = "SharpSVN";
                    break;
                case TProviderType.vcsGit:
                    name = "Git";
                    break;
                case TProviderType.vcsSynergySCM:
                    return "Project.ISR.Sync";
                default:
                    return string.Empty;
            }

            return "Project." + name + ".Commit" + (withPush ? "AndPush" : "");
        }
    }
}
