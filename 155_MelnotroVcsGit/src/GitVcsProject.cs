/*
 * Adapts a Git repository to the host's version-control project contract: each override of the
 * abstract base either forwards to IGitService or returns a fixed value where the command has no
 * Git counterpart. Paths and folder names go to the service, and network and history operations
 * also pass this object along. State set through the setters, chiefly projectFolder from
 * SetLocalProjImpl and remoteAddress from SetAuxProjImpl or LoadFromFileImpl, is read by later
 * calls, so it must be set before the clone, commit, pull or status calls that depend on it.
 * Operations that need an author first find the matching design vault by remote address and derive
 * a user identity from its repository type. Git file status flags are translated into the host's
 * status sets by one private mapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using Melnotro.Vcs.Common.Classes;
using Melnotro.Vcs.Common.Interfaces;
// using Melnotro.Vcs.Git.Common; -- declared nowhere and nothing of it is used
// using Melnotro.Vcs.Git.Common.Classes; -- declared nowhere and nothing of it is used
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Extensions;
using Melnotro.Vcs.Git.Services;
using DXP;

namespace Melnotro.Vcs.Git
{
    /// <summary>
    /// Exposes the class to COM clients through a dispatch-only interface, so the DispId values on
    /// the public methods fix the member identifiers those clients call.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class GitVcsProject : AbstractVcsProject, IGitVcsProject, IVcsShareProject
    {
        private static readonly TVcsCommand[] supportedCommands;
        private readonly IGitPreferences gitPreferences;
        private readonly IGitService gitService;
        private readonly IFileSystemService fileSystemService;
        private readonly IGitVcsFileNamesFactory vcsFileNamesFactory;
        private readonly IUIFactory uiFactory;
        private readonly ICredentialsService credentialsService;
        private readonly UserIdentityService userIdentityService;

        private string projectName;
        /// <summary>
        /// Host project object; DesignVault reads it to choose between cloud and non-cloud vaults,
        /// and a null value counts as not shared.
        /// </summary>
        private IDXPProject dxpProject;
        /// <summary>
        /// Local working folder as normalised by SetLocalProjImpl; clone, commit, pull, revision
        /// checkout and relative-path resolution all use it.
        /// </summary>
        private string projectFolder;
        /// <summary>
        /// Remote repository address, set by SetAuxProjImpl or derived in LoadFromFileImpl;
        /// credential lookup and design vault lookup are keyed by it.
        /// </summary>
        private string remoteAddress;
        /// <summary>
        /// Folder of the file given to LoadFromFileImpl; only FetchImpl uses it, so a fetch depends
        /// on LoadFromFileImpl having run with a non-empty name.
        /// </summary>
        private string workingCopyPath;
        /// <summary>
        /// The project's location inside the repository, which GetAuxProjImpl appends to
        /// remoteAddress.
        /// </summary>
        private string relativePathInRepository;
        /// <summary>
        /// Nothing in this class changes this field, so GetConnectedImpl reports true.
        /// </summary>
        private bool connected = true;
        /// <summary>
        /// Share identifiers held for IVcsShareProject; the getters and setters below only store
        /// and return them, with no validation.
        /// </summary>
        private string shareProjectGuid;
        private string shareServerGuid;

        /// <summary>
        /// Only stores the services; no repository state exists until the setters or
        /// LoadFromFileImpl supply paths and addresses.
        /// </summary>
        public GitVcsProject(
            IGitPreferences gitPreferences,
            IGitService gitService,
            IFileSystemService fileSystemService,
            IGitVcsFileNamesFactory vcsFileNamesFactory,
            IUIFactory uiFactory,
            ICredentialsService credentialsService,
            UserIdentityService userIdentityService)
        {
            this.gitPreferences = gitPreferences;
            this.gitService = gitService;
            this.fileSystemService = fileSystemService;
            this.vcsFileNamesFactory = vcsFileNamesFactory;
            this.uiFactory = uiFactory;
            this.credentialsService = credentialsService;
            this.userIdentityService = userIdentityService;
        }

        /// <summary>
        /// The service computes the count for the active branch of the repository at projectFolder;
        /// GetBehindCount works the same way.
        /// </summary>
        [DispId(4790)]
        public int GetAheadCount()
        {
            return gitService.GetAheadCountOfActiveBranch(GetLocalProjImpl());
        }

        [DispId(4791)]
        public int GetBehindCount()
        {
            return gitService.GetBehindCountOfActiveBranch(GetLocalProjImpl());
        }

        /// <summary>
        /// Resolves the author identity from the matching design vault before pushing, then reduces
        /// the service result to an integer error code.
        /// </summary>
        [DispId(4792)]
        public int Push()
        {
            UserIdentity userIdentity = GetUserIdentity();
            var result = gitService.Push(GetLocalProjImpl(), userIdentity, this);
            return result.GetResultErrorCode();
        }

        /// <summary>
        /// Part of the VCS SPI, not part of the public Melnotro .NET API.
        /// </summary>
        /// <returns>Array of ignored files.</returns>
        [DispId(5493)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Internal_GetIgnoredFiles()
        {
            // The service returns plain names, which the factory wraps in the host's file-name
            // collection that is returned as object.
            var fileNames = gitService.GetIgnoredFiles(GetLocalProjImpl());
            return this.vcsFileNamesFactory.CreateFromFileNames(fileNames);
        }

        [DispId(5684)]
        public string GetSubjectGUID()
        {
            return shareProjectGuid;
        }

        [DispId(5685)]
        public void SetSubjectGUID(string argValue)
        {
            shareProjectGuid = argValue;
        }

        [DispId(5681)]
        public string GetServerGUID()
        {
            return shareServerGuid;
        }

        [DispId(5682)]
        public void SetServerGUID(string argValue)
        {
            shareServerGuid = argValue;
        }

        /// <summary>
        /// Stages the given files; the comment and flags are not used, and the service's message is
        /// returned as the result text.
        /// </summary>
        protected override string AddImpl(IVcsFileNames fileNames, string comment, TVcsAddFlagSet flags)
        {
            var result = gitService.Stage(fileNames);

            return result.Message;
        }

        protected override void BringToDateImpl(string localFolderFullPath)
        {

        }

        protected override bool CanGetLocationInRepositoryImpl()
        {
            return true;
        }

        protected override int CheckInImpl(IVcsFileNames fileNames, string comment)
        {
            return -14;
        }

        protected override int CheckInKeepImpl(IVcsFileNames fileNames, string comment)
        {
            return -14;
        }

        /// <summary>
        /// Clones the repository described by the design vault and returns the service's message,
        /// or returns the vault's status text instead when that text is non-empty.
        /// </summary>
        protected override string CheckoutProjectImpl(IVcsDesignVault designVault, string path, string localPath, string relPath)
        {
            var gitDesignVault = designVault as IGitDesignVault;

            // Cloud vaults skip the status check; a cloud vault with a remote repository type is
            // switched to cloud authentication before cloning.
            if (designVault.GetCreateKindKind() == TCreateKind.VCS_CK_Cloud)
            {
                if (gitDesignVault.GetRepositoryType() == TRepositoryType.VCS_RT_Remote)
                {
                    gitDesignVault.Auth = new AuthSettings()
                    {
                        Method = AuthMethod.Cloud
                    };
                }
            }
            else
            {
                // For non-cloud vaults a non-empty status string is treated as an error and
                // returned without cloning.
                var result = designVault.Status();
                if (string.IsNullOrEmpty(result) == false)
                {
                    return result;
                }
            }

            // Records the vault address as remoteAddress before cloning, so that later credential
            // and vault lookups use it.
            SetAuxProjImpl(gitDesignVault.RepositoryAddress);

            // Builds the clone source and target folder from the vault type;
            // GetFullRepositoryAddress shows the worked cases.
            var cloneAddress = GetFullRepositoryAddress(designVault, path, localPath, out var clonePath);

            var operationResult = gitService.Clone(gitDesignVault.Auth, cloneAddress, clonePath, this);

            return operationResult.Message;
        }

        protected override string CheckoutProjectSilentlyImpl()
        {
            // Clones from remoteAddress into projectFolder with the credentials stored under that
            // address, so both fields must already be set.
            var operationResult = gitService.Clone(credentialsService.GetAuth(remoteAddress), remoteAddress, projectFolder, this);
            return operationResult.Message;
        }

        protected override int CleanUpImpl(IVcsFileNames folders)
        {
            var result = gitService.CleanUp(folders);

            return result.GetResultErrorCode();
        }

        protected override int CloseProjectImpl()
        {
            return 0;
        }

        protected override int CommitImpl(IVcsFileNames fileNames, string comment)
        {
            var userIdentity = GetUserIdentity();

            // Commits in projectFolder with the author identity derived from the design vault; the
            // service result is reduced to an error code.
            var result = gitService.Commit(projectFolder, fileNames, comment, userIdentity, this);
            return result.GetResultErrorCode();
        }

        protected override int DiffImpl(string fileName)
        {
            return 0;
        }

        /// <summary>
        /// Builds the project's repository address: remote R with relative path sub gives R/sub,
        /// while an empty or whitespace-only path, or a lone backslash, gives R/.
        /// </summary>
        protected override string GetAuxProjImpl()
        {
            if (string.IsNullOrWhiteSpace(relativePathInRepository) || string.Equals(relativePathInRepository, @"\", StringComparison.OrdinalIgnoreCase))
            {
                return remoteAddress + "/";
            }
            else
            {
                return remoteAddress + "/" + relativePathInRepository;
            }
        }

        protected override bool GetCanCacheImpl()
        {
            return true;
        }

        protected override int GetCommandOptionsImpl(TVcsCommand command)
        {
            return 0;
        }

        protected override bool GetConnectedImpl()
        {
            return connected;
        }

        protected override int GetImpl(IVcsFileNames fileNames) => 0;

        protected override string GetLocalProjImpl() => projectFolder;

        /// <summary>
        /// Relative paths are resolved against projectFolder first, e.g. sch\a.txt with folder C:\p
        /// becomes C:\p\sch\a.txt.
        /// </summary>
        protected override string GetLocationInRepositoryImpl(string fullPath)
        {
            if (!System.IO.Path.IsPathRooted(fullPath))
            {
                fullPath = System.IO.Path.Combine(projectFolder, fullPath);
            }
            return gitService.GetLocationInRepository(fullPath);
        }

        protected override IDXPProject GetProjectImpl() => dxpProject;

        protected override string GetProjectNameImpl() => projectName;

        protected override int GetProjPathImpl(IVcsDesignVault designVault) => -14;

        /// <summary>
        /// Unlike most operations, this one works in workingCopyPath, which only LoadFromFileImpl
        /// sets.
        /// </summary>
        protected override bool FetchImpl()
        {
            var isSuccess = gitService.Fetch(workingCopyPath, this);
            return isSuccess;
        }

        protected override IVcsRevisions GetLocalRevisionsImpl(string fileName)
        {
            var revisionInfoList = gitService.GetLocalRevisions(fileName);
            return revisionInfoList;
        }

        protected override bool TestConnectionImpl(bool silentMode)
        {
            // Tests the remote at remoteAddress with its stored credentials; silentMode is passed
            // through to the service unchanged.
            var result = gitService.GetTestConnectionResult(credentialsService.GetAuth(remoteAddress), remoteAddress, silentMode);

            return result.IsSuccess;
        }

        protected override int GetRevisionImpl(string fileName, string revision, string revisionFileName)
        {
            var result = gitService.ExtractRevision(fileName, revision, revisionFileName);

            return result.GetResultErrorCode();
        }

        protected override IVcsRevisions GetRevisions(string fileName, IVcsBackgroundThread thread)
        {
            var revisionInfoList = gitService.GetRevisions(fileName, this);

            return revisionInfoList;
        }

        protected override TVCSStatusSet GetStatus(string fileName, IVcsBackgroundThread thread)
        {
            // Background, local and prefetch status queries all pass through
            // GitStatusToVcsStatusSet, so they report the same set for the same flags.
            var gitStatus = gitService.GetStatus(fileName, this);

            var vcsStatusSet = GitStatusToVcsStatusSet(gitStatus);

            return vcsStatusSet;
        }

        protected override TVCSStatusSet GetLocalStatus(string fileName)
        {
            var gitStatus = gitService.GetLocalStatus(fileName);

            var vcsStatusSet = GitStatusToVcsStatusSet(gitStatus);

            return vcsStatusSet;
        }

        protected override string GetOldPathImpl(string path)
        {
            return gitService.GetOldPath(path);
        }

        protected override IVcsFileNames GetOldPathsImpl(IVcsFileNames fileNames)
        {
            // An empty input returns the factory's empty list without calling the service;
            // otherwise the names go to a string list and back.
            if (fileNames.GetCount() == 0)
            {
                return this.vcsFileNamesFactory.GetEmptyList();
            }
            var fileNamesList = this.vcsFileNamesFactory.ConvertToStringList(fileNames);

            var oldPaths = gitService.GetOldPaths(fileNamesList);

            return vcsFileNamesFactory.CreateFromFileNames(oldPaths);
        }

        protected override TVCSStatusSet GetStatusWithPrefetch(string fileName, IVcsBackgroundThread thread)
        {
            // The callback reports each path's status through the background thread as the service
            // produces it, while the set for fileName itself is the return value.
            var gitStatus = gitService.GetStatusWithPrefetch(fileName, (path, status) =>
            {
                var statusSet = GitStatusToVcsStatusSet(status);
                IVcsBackgroundThreadHelper.ReportStatus(thread, this, path, statusSet);
            }, this);

            var vcsStatusSet = GitStatusToVcsStatusSet(gitStatus);

            return vcsStatusSet;
        }

        protected override bool GetUseCommitImpl()
        {
            return true;
        }

        protected override string GetUserNameImpl()
        {
            // The displayed user name is the author derived from the identity; SetUserNameImpl
            // ignores its input, so it cannot be overridden.
            var userIdentity = GetUserIdentity();
            return gitService.GetAuthor(userIdentity);
        }

        protected override int HistoryImpl(IVcsFileNames fileNames) => 0;

        protected override void InitializeAndAddFilesImpl(IVCSAddFilesSettings settings)
        {

        }

        protected override void LinkLocalFolderImpl(string localFolderFullPath)
        {

        }

        protected override void ListImpl(string localFolderFullPath, IVcsFileNames fileNames) => gitService.GetFileList(localFolderFullPath, fileNames);

        /// <summary>
        /// Derives the working copy, remote address and repository-relative location from the
        /// folder of the given file; a null or empty name leaves all three unchanged, and
        /// projectFolder is not touched here.
        /// </summary>
        protected override void LoadFromFileImpl(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                workingCopyPath = System.IO.Path.GetDirectoryName(fileName);
                remoteAddress = gitService.GetAddressByPath(workingCopyPath);
                relativePathInRepository = gitService.GetLocationInRepository(workingCopyPath);
            }
        }

        /// <summary>
        /// Locking has no counterpart here and throws; UnlockImpl does the same.
        /// </summary>
        protected override int LockImpl(IVcsFileNames fileNames, string comment)
        {
            throw new NotSupportedException();
        }

        protected override int OpenProjectImpl() => 0;

        protected override int PropertiesImpl(string fileName) => 0;

        protected override bool IsThreadSafeImpl() => true;

        protected override TProviderType ProviderType() => TProviderType.VPT_Git;

        /// <summary>
        /// Differs from DeleteImpl only in the flag passed to Remove and in returning an error code
        /// rather than the message; RemoveProjectImpl is identical.
        /// </summary>
        protected override int RemoveImpl(IVcsFileNames fileNames, string comment)
        {
            var result = gitService.Remove(fileNames, false);
            return result.GetResultErrorCode();
        }

        protected override int RemoveProjectImpl(IVcsFileNames fileNames, string comment)
        {
            var result = gitService.Remove(fileNames, false);
            return result.GetResultErrorCode();
        }

        protected override int RenameImpl(string oldName, string newName)
        {
            var result = gitService.Rename(oldName, newName);
            return result.GetResultErrorCode();
        }

        protected override int ResolveImpl(IVcsFileNames fileNames)
        {
            // Resolves conflicts through the service's use-working call, using the author identity
            // from the design vault.
            var userIdentity = GetUserIdentity();
            var result = gitService.ResolveUseWorking(fileNames, userIdentity, this);
            return result.GetResultErrorCode();
        }

        protected override int RunVcsImpl(IVcsFileNames fileNames) => 0;

        protected override void SaveToFileImpl(string fileName)
        {
        }

        protected override void SetAuxProjImpl(string value)
        {
            remoteAddress = value;
        }

        /// <summary>
        /// Normalises the folder: a trailing separator is trimmed, and a path naming an existing
        /// file becomes its directory, e.g. C:\p\ becomes C:\p and an existing C:\p\a.prj becomes
        /// C:\p.
        /// </summary>
        protected override void SetLocalProjImpl(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                value = value.TrimEnd(System.IO.Path.DirectorySeparatorChar);
            }

            // File.Exists returns false for null, so a null value is stored as is.
            if (System.IO.File.Exists(value))
            {
                value = System.IO.Path.GetDirectoryName(value);
            }

            projectFolder = value;
        }

        protected override void SetProjectImpl(IDXPProject project)
        {
            dxpProject = project;
        }

        protected override void SetProjectNameImpl(string value)
        {
            projectName = value;
        }

        protected override void SetUserNameImpl(string value)
        {
            // ignore entered user name
        }

        protected override bool SupportsCommandImpl(TVcsCommand command, string fileName)
        {
            return supportedCommands.Contains(command);
        }

        protected override int UnlockImpl(IVcsFileNames fileNames)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Finds the design vault for the remote address; when no address is set, it uses the
        /// address the service reads from projectFolder.
        /// </summary>
        protected override IVcsDesignVault DesignVault()
        {
            string remoteAddress = string.IsNullOrEmpty(this.remoteAddress)
                ? gitService.GetAddressByPath(GetLocalProjImpl())
                : this.remoteAddress;

            // The filter picks cloud vaults only when DM_IsSharedWithMe is true, and non-cloud
            // vaults otherwise; a null project counts as not shared.
            return gitPreferences.GetDesignVaultByAddress(remoteAddress, designVault =>
            {
                if (dxpProject?.DM_IsSharedWithMe() ?? false)
                {
                    return designVault.GetCreateKindKind() == TCreateKind.VCS_CK_Cloud;
                }
                else
                {
                    return designVault.GetCreateKindKind() != TCreateKind.VCS_CK_Cloud;
                }
            });
        }

        protected override int UpdateImpl(IVcsFileNames fileNames, bool force)
        {
            var userIdentity = GetUserIdentity();
            // Pulls the whole projectFolder; the file names and the force flag are not used.
            var result = gitService.Pull(projectFolder, userIdentity, this);
            return result.GetResultErrorCode();
        }

        protected override string RevertImpl(IVcsFileNames fileNames)
        {
            // Same revert as RevertExImpl, but the list of reverted files is discarded.
            var result = gitService.Revert(fileNames, out var _);

            return result.Message;
        }

        protected override string RevertExImpl(IVcsFileNames fileNames, out IVcsFileNames argReverterFileNames)
        {
            var result = gitService.Revert(fileNames, out var reverterFileNames);
            argReverterFileNames = reverterFileNames;

            return result.Message;
        }

        protected override string RevertToRevisionImpl(string revision)
        {
            // Checks out the revision across projectFolder as a whole rather than per file.
            var result = gitService.CheckoutRevision(projectFolder, revision, true);

            return result.Message;
        }

        protected override string DeleteImpl(IVcsFileNames fileNames)
        {
            var result = gitService.Remove(fileNames, true);

            return result.Message;
        }

        protected override string GetRepositoryRootImpl()
        {
            // Returns remoteAddress as stored, without the relative path that GetAuxProjImpl
            // appends.
            return this.remoteAddress;
        }

        /// <summary>
        /// Maps Git status flags to the host set. Files with an LFS added or modified flag get an
        /// empty set; every other file starts with VCS_UNCHECKED_IN and gains entries per flag,
        /// e.g. Staged plus Conflicting gives UNCHECKED_IN, CONFLICT and CHECKED_OUT.
        /// </summary>
        private TVCSStatusSet GitStatusToVcsStatusSet(NGitFileStatus gitStatus)
        {
            var vcsStatusSet = new TVCSStatusSet();

            // Checked before anything is added, so these LFS flags override all others.
            if (gitStatus.HasFlag(NGitFileStatus.LfsAdded) || gitStatus.HasFlag(NGitFileStatus.LfsModified))
            {
                return vcsStatusSet;
            }

            vcsStatusSet.Add(TVCSStatus.VCS_UNCHECKED_IN);

            if (gitStatus.HasFlag(NGitFileStatus.Ignored))
            {
                vcsStatusSet.Add(TVCSStatus.VCS_IGNORE);
            }

            if (gitStatus.HasFlag(NGitFileStatus.Conflicting))
            {
                vcsStatusSet.Add(TVCSStatus.VCS_CONFLICT);
            }

            if (gitStatus.HasFlag(NGitFileStatus.Staged))
            {
                vcsStatusSet.Add(TVCSStatus.VCS_CHECKED_OUT);
            }

            if (gitStatus.HasFlag(NGitFileStatus.Missing))
            {
                vcsStatusSet.Add(TVCSStatus.VCS_MISSING);
            }

            if (gitStatus.HasFlag(NGitFileStatus.Added))
            {
                vcsStatusSet.Add(TVCSStatus.VCS_ADDED);
            }

            if (gitStatus.HasFlag(NGitFileStatus.Deleted))
            {
                vcsStatusSet.Add(TVCSStatus.VCS_ADDED);
                vcsStatusSet.Add(TVCSStatus.VCS_IGNORE);
            }

            // Untracked alone adds nothing; with Added it adds VCS_IGNORE, and with Modified but
            // not Added it adds VCS_UNKNOWN.
            if (gitStatus.HasFlag(NGitFileStatus.Untracked))
            {
                if (gitStatus.HasFlag(NGitFileStatus.Added))
                {
                    vcsStatusSet.Add(TVCSStatus.VCS_IGNORE);
                }
                else if (gitStatus.HasFlag(NGitFileStatus.Modified))
                {
                    vcsStatusSet.Add(TVCSStatus.VCS_UNKNOWN);
                }
            }

            if (gitStatus.HasFlag(NGitFileStatus.NewInWorkdir))
            {
                vcsStatusSet.Add(TVCSStatus.VCS_NOT_IN_REPOSITORY);
            }

            return vcsStatusSet;
        }

        private string GetFullRepositoryAddress(IVcsDesignVault gitVault, string path, string localPath, out string clonePath)
        {
            // Leading and trailing slashes and backslashes are trimmed here, so path must not be
            // null.
            path = path.Trim('\\', '/');

            var repositoryAddress = gitVault.GetRepositoryAddress();

            // Local repositories keep the address and remove the last occurrence of path from
            // localPath, e.g. proj and C:\work\proj give C:\work; a blank or absent path leaves
            // localPath as it is, apart from trimming spaces and backslashes.
            if (gitVault.Internal_GetRepositoryType() == (int)ERepositoryType.Local)
            {
                var pathIndex = string.IsNullOrWhiteSpace(path) ? -1 : localPath.LastIndexOf(path, StringComparison.Ordinal);
                clonePath = pathIndex < 0 ? localPath : localPath.Remove(pathIndex, path.Length);
                clonePath = clonePath?.Trim().Trim('\\');
            }
            else
            {
                // Remote repositories clone into localPath unchanged and append the path as a
                // repository name, e.g. address A and path proj give A/proj.git.
                clonePath = localPath;

                if (!string.IsNullOrEmpty(path))
                {
                    repositoryAddress = repositoryAddress + "/" + path + ".git";
                }
            }

            return repositoryAddress;
        }

        private UserIdentity GetUserIdentity()
        {
            // Without a matching design vault, the identity is looked up as for a file repository
            // type.
            var repoType = DesignVault()?.GetRepositoryType() ?? TRepositoryType.VCS_RT_File;
            return userIdentityService.GetMelnotroIdentity(repoType);
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            // GitVcsProject is matched ignoring case, while VcsShareProject needs an exact ordinal
            // match.
            return base.SupportsServiceImpl(argServiceName)
                || "GitVcsProject".Equals(argServiceName, StringComparison.OrdinalIgnoreCase)
                || string.Equals("VcsShareProject", argServiceName);
        }
    }
}
