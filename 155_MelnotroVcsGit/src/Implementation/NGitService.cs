/*
 * Implements IGitService mostly by forwarding to LibGitService, adding argument guards, credential
 * saving and UI errors. Clone and both test-connection calls save the supplied credentials through
 * ICredentialsService, keyed by the remote address, before calling LibGitService. Create checks
 * the target folder and shows an error before handing off to CreateSilently, which only turns
 * exceptions into a failed result. Several methods answer empty input with a success or default
 * value instead of calling through, and Rename asks the VCS manager to refresh both names after a
 * successful rename.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Vcs.Common.Classes;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Implementation.LibGit2;
using Melnotro.Vcs.Git.Services;
using Melnotro.Vcs.Git.Properties;
using DXP;

namespace Melnotro.Vcs.Git.Implementation
{
    internal class NGitService : IGitService
    {
        /// <summary>
        /// Passed as the text argument of LibGitService.CreateSilently for every repository this
        /// service creates.
        /// </summary>
        private const string InitComment = "Initialize";
        private readonly IUIFactory uiFactory;
        private readonly IFileSystemService fileSystemService;
        private readonly ICredentialsService credentialsService;
        private readonly IGitVcsFileNamesFactory vcsFileNamesFactory;
        private readonly LibGitService libGitService;
        /// <summary>
        /// Appended to the archive name Export builds when its target is a folder.
        /// </summary>
        private const string ZipExtension = ".zip";

        public NGitService(IUIFactory uiFactory, IFileSystemService fileSystemService, ICredentialsService credentialsService, 
            IGitVcsFileNamesFactory vcsFileNamesFactory, LibGitService libGitService, IGitVcsFileNamesFactory vcsFileNamesFactory1)
        {
            this.uiFactory = uiFactory;
            this.fileSystemService = fileSystemService;
            this.credentialsService = credentialsService;
            this.libGitService = libGitService;
            this.vcsFileNamesFactory = vcsFileNamesFactory1;
        }

        public GitOperationResult Clone(AuthSettings settings, string remotePath, string clonePath, IVcsProject vcsProject)
        {
            // A null settings object becomes default AuthSettings, so settings.Method is always
            // readable. Its method is still passed to LibGitService even when nothing is saved.
            settings = settings ?? new AuthSettings();
            // should not save credentials for AuthMethod.ExistCredentials
            if (settings.Method != Contracts.AuthMethod.ExistCredentials)
                credentialsService.SaveAuth(remotePath, settings);

            return libGitService.Clone(remotePath, clonePath, settings.Method, vcsProject);
        }

        public GitOperationResult Create(RepositorySettings settings, UserIdentity userIdentity)
        {
            var location = settings.RepositoryLocation;
            if (string.IsNullOrWhiteSpace(location))
            {
                var errorMsg = Resources.Git_PleaseSpecifyALocationForTheNewRepository;
                uiFactory.ShowError(errorMsg);
                return new GitOperationResult(errorMsg);
            }

            // An existing folder must be empty and not read-only. A folder that does not exist yet
            // passes this check.
            if (fileSystemService.IsDirectoryExists(location) &&
                (!fileSystemService.DirectoryEmpty(location) ||
                 fileSystemService.FileIsReadOnly(location)))
            {
                var err = string.Format(Resources.Git_FolderIsNotEmptyOrIsWriteProtected, location);
                uiFactory.ShowError(err);
                return new GitOperationResult(err);
            }
            return CreateSilently(settings, userIdentity);
        }

        public GitOperationResult CreateSilently(RepositorySettings settings, UserIdentity userIdentity)
        {
            // Skips the folder checks that Create performs, and reports failures only through the
            // returned result, never through a dialog.
            try
            {
                return libGitService.CreateSilently(settings, InitComment, userIdentity);
            }
            catch (Exception ex)
            {
                return new GitOperationResult(ex);
            }
        }

        public void GetFileList(string localFolderFullPath, IVcsFileNames fileNames)
        {
            libGitService.GetFilesList(localFolderFullPath, fileNames);
        }

        public NGitFileStatus GetStatus(string filename, IVcsProject vcsProject)
        {
            return libGitService.GetStatus(filename, vcsProject, true);
        }

        public NGitFileStatus GetStatusWithPrefetch(string filename, Action<string, NGitFileStatus> statusCallback, IVcsProject vcsProject)
        {
            return libGitService.GetStatusWithPrefetch(filename, statusCallback, vcsProject);
        }

        public NGitFileStatus GetLocalStatus(string filename)
        {
            return libGitService.GetLocalStatus(filename);
        }

        public string GetOldPath(string path)
        {
            return libGitService.GetOldPath(path);
        }

        public IEnumerable<string> GetOldPaths(IList<string> fileNames)
        {
            return libGitService.GetOldPaths(fileNames);
        }

        public string GetLocationInRepository(string fullPath)
        {
            return libGitService.GetLocationInRepository(fullPath);
        }

        public bool Fetch(string path, IVcsProject vcsProject)
        {
            return libGitService.Fetch(path, vcsProject);
        }

        public IVcsRevisions GetLocalRevisions(string fileName)
        {
            // Makes the same LibGitService call as GetRevisions, but with no project and false as
            // the last argument where GetRevisions passes true.
            return libGitService.GetRevisions(fileName, null, false);
        }

        public IVcsRevisions GetRevisions(string fileName, IVcsProject vcsProject)
        {
            return libGitService.GetRevisions(fileName, vcsProject, true);
        }

        public GitOperationResult Stage(IVcsFileNames fileNames)
        {
            return libGitService.Stage(fileNames);
        }

        public GitOperationResult Unstage(IVcsFileNames fileNames)
        {
            return libGitService.Unstage(fileNames);
        }

        public GitOperationResult Commit(string localDirectory, IVcsFileNames fileNames, string comment, UserIdentity userIdentity, IVcsProject vcsProject)
        {
            // A null comment is replaced with an empty string before the commit.
            return libGitService.Commit(localDirectory, fileNames, comment ?? string.Empty, userIdentity, vcsProject);
        }

        public GitOperationResult Revert(IVcsFileNames fileNames, out IVcsFileNames revertedFileNames)
        {
            return libGitService.Revert(fileNames, out revertedFileNames);
        }

        public GitOperationResult Remove(IVcsFileNames fileNames, bool removeFromWorkingDirectory)
        {
            return libGitService.Remove(fileNames, removeFromWorkingDirectory);
        }

        public GitOperationResult Pull(string path, UserIdentity userIdentity, IVcsProject vcsProject)
        {
            // An empty path counts as nothing to pull and returns Success without touching any
            // repository.
            return string.IsNullOrEmpty(path)
                ? GitOperationResult.Success
                : libGitService.Pull(path, userIdentity, vcsProject);
        }

        public GitOperationResult CheckoutRevision(string path, string revision, bool forceOverwriteLocalChanges)
        {
            return libGitService.CheckoutRevision(path, revision, forceOverwriteLocalChanges);
        }

        public GitOperationResult ExtractRevision(string fileName, string revision, string revisionFileName)
        {
            return libGitService.ExtractRevision(fileName, revision, revisionFileName);
        }

        public GitOperationResult GetTestConnectionResult(AuthSettings auth, string repositoryAddress, bool silentMode)
        {
            // Credentials are saved first so that the retrying test connection can read them back
            // by address; null auth keeps whatever is already saved.
            if (auth != null)
                credentialsService.SaveAuth(repositoryAddress, auth);

            return libGitService.TestConnectionWithRetry(repositoryAddress, silentMode);
        }

        public GitOperationResult GetTestConnectionResultNoUI(AuthSettings auth, string repositoryAddress)
        {
            if (auth != null)
                credentialsService.SaveAuth(repositoryAddress, auth);

            // Same saving step as above, but calls the non-retrying test.
            return libGitService.TestConnection(repositoryAddress);
        }
        
        public string GetAddressByPath(string fullPath)
        {
            // Returns null for an empty path instead of asking LibGitService.
            return string.IsNullOrEmpty(fullPath) ? null : libGitService.GetAddressByPath(fullPath);
        }

        public string[] GetIgnoredFiles(string path)
        {
            return libGitService.GetIgnoredFiles(path);
        }

        public GitOperationResult ResolveUseWorking(IVcsFileNames fileNames, UserIdentity userIdentity, IVcsProject vcsProject)
        {
            // Null file names count as nothing to resolve and return Success.
            return fileNames != null ? libGitService.ResolveUseWorking(fileNames, userIdentity, vcsProject) : GitOperationResult.Success;
        }

        public GitOperationResult Push(string repositoryAddress, UserIdentity userIdentity, IVcsProject vcsProject)
        {
            return libGitService.Push(repositoryAddress, userIdentity, vcsProject);
        }

        public int GetAheadCountOfActiveBranch(string repositoryAddress)
        {
            // An empty address gives 0 ahead; the behind count below has no such guard and always
            // calls LibGitService.
            return string.IsNullOrEmpty(repositoryAddress) ? 0 : libGitService.GetAheadCountOfActiveBranch(repositoryAddress);
        }

        public int GetBehindCountOfActiveBranch(string repositoryAddress)
        {
            return libGitService.GetBehindCountOfActiveBranch(repositoryAddress);
        }

        public GitOperationResult ImportFiles(string remotePath, string projectFolder, ICollection<string> stageFiles)
        {
            // An empty collection returns Success without calling LibGitService.
            if (!stageFiles.Any())
                return GitOperationResult.Success;
            
            return libGitService.ImportFiles(remotePath, projectFolder, stageFiles);
        }

        public string GetAuthor(UserIdentity userIdentity)
        {
            // Returns null when no signature can be built for the identity.
            return libGitService.GetSignature(userIdentity)?.Name;
        }

        public bool CheckRepository(string repositoryAddress)
        {
            return libGitService.CheckRepository(repositoryAddress);
        }

        /// <summary>
        /// When path is an existing folder, a zip name built from the parent directory name of
        /// localDirectory is combined with it.
        /// </summary>
        public GitOperationResult Export(string path, string localDirectory)
        {
            // The trailing separator matters: localDirectory C:\work\Board\src names the archive
            // Board.zip, and C:\work\Board\ also gives Board.zip, because GetDirectoryName only
            // strips the final separator there. A path that is not an existing folder is passed
            // through unchanged as the archive path.
            if (fileSystemService.IsDirectoryExists(path))
                path = System.IO.Path.Combine(path, System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(localDirectory)) + ZipExtension);

            return libGitService.Export(path, localDirectory);
        }

        public GitOperationResult CleanUp(IVcsFileNames folders)
        {
            return libGitService.CleanUp(folders);
        }

        public GitOperationResult Rename(string oldName, string newName)
        {
            var result = libGitService.Rename(oldName, newName);
            // The refresh runs only after a successful rename. It is skipped, and the result is
            // still returned, when no VCS manager can be obtained.
            if(result.IsSuccess)
            {
                IVcsManager vcsManager = null;
                if (VcsUtils.GetVcsManager(ref vcsManager))
                    vcsManager.Refresh(vcsFileNamesFactory.CreateFromFileNames(new[] { oldName, newName }));
            }
            return result;
        }

        public bool IsUnderVersionControlImpl(string directory)
        {
            return libGitService.IsUnderVersionControlImpl(directory);
        }
    }
}
