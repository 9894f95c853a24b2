/*
 * Contract for the Git operations of the version-control integration: creating and cloning
 * repositories, reading file status and revisions, staging, committing, reverting, pulling,
 * pushing and resolving conflicts. Many operations return GitOperationResult, whose IsSuccess and
 * Message carry the outcome. Status queries return NGitFileStatus, a flags enum whose bits may
 * combine. Several calls also take the host IVcsProject or a UserIdentity.
 */
using System;
using System.Collections.Generic;
using Melnotro.Vcs.Git.Contracts.Models;
using DXP;

namespace Melnotro.Vcs.Git.Contracts.Interfaces
{
    public interface IGitService
    {
        GitOperationResult Create(RepositorySettings settings, UserIdentity userIdentity);
        GitOperationResult CreateSilently(RepositorySettings settings, UserIdentity userIdentity);
        GitOperationResult Clone(AuthSettings settings, string remotePath, string clonePath, IVcsProject vcsProject);

        NGitFileStatus GetStatus(string filename, IVcsProject vcsProject);

        /// <summary>
        /// Besides returning the status of fileName, it passes name and status pairs to
        /// statusCallback.
        /// </summary>
        NGitFileStatus GetStatusWithPrefetch(string fileName, Action<string, NGitFileStatus> statusCallback, IVcsProject vcsProject);

        NGitFileStatus GetLocalStatus(string filename);
        string GetLocationInRepository(string fullPath);

        GitOperationResult Stage(IVcsFileNames fileNames);

        GitOperationResult Commit(string localDirectory, IVcsFileNames fileNames, string comment, UserIdentity userIdentity, IVcsProject vcsProject);

        /// <summary>
        /// Besides the result, it hands back the reverted names through revertedFileNames.
        /// </summary>
        GitOperationResult Revert(IVcsFileNames fileNames, out IVcsFileNames revertedFileNames);

        GitOperationResult Remove(IVcsFileNames fileNames, bool removeFromWorkingDirectory);

        /// <summary>
        /// Returns nothing, so any listing must come back through the fileNames argument.
        /// </summary>
        void GetFileList(string localFolderFullPath, IVcsFileNames fileNames);

        /// <summary>
        /// Yields only a bool, so no failure message comes back as it does with GitOperationResult.
        /// </summary>
        bool Fetch(string path, IVcsProject vcsProject);

        IVcsRevisions GetLocalRevisions(string fileName);

        IVcsRevisions GetRevisions(string fileName, IVcsProject vcsProject);

        GitOperationResult Pull(string path, UserIdentity userIdentity, IVcsProject vcsProject);

        GitOperationResult CheckoutRevision(string path, string revision, bool forceOverwriteLocalChanges);

        GitOperationResult ExtractRevision(string fileName, string revision, string revisionFileName);

        GitOperationResult GetTestConnectionResult(AuthSettings auth, string repositoryAddress, bool silentMode);

        GitOperationResult ImportFiles(string remotePath, string projectFolder, ICollection<string> stageFiles);

        string GetAuthor(UserIdentity userIdentity = null);

        GitOperationResult Push(string repositoryAddress, UserIdentity userIdentity, IVcsProject vcsProject);

        int GetAheadCountOfActiveBranch(string repositoryAddress);
        int GetBehindCountOfActiveBranch(string repositoryAddress);

        bool CheckRepository(string repositoryAddress);

        GitOperationResult Export(string path, string localDirectory);

        GitOperationResult CleanUp(IVcsFileNames folders);

        GitOperationResult Rename(string oldName, string newName);

        /// <summary>
        /// Unlike GetTestConnectionResult, it has no silentMode flag and takes remotePath instead
        /// of repositoryAddress.
        /// </summary>
        GitOperationResult GetTestConnectionResultNoUI(AuthSettings auth, string remotePath);
        string GetAddressByPath(string fullPath);
        string[] GetIgnoredFiles(string path);

        GitOperationResult ResolveUseWorking(IVcsFileNames fileNames, UserIdentity userIdentity, IVcsProject vcsProject);

        bool IsUnderVersionControlImpl(string directory);
        string GetOldPath(string repositoryFilePath);
        /// <summary>
        /// Takes a list of names, where GetOldPath takes one path.
        /// </summary>
        IEnumerable<string> GetOldPaths(IList<string> fileNames);
    }
}
