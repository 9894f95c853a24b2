using System.Collections.Generic;
using Melnotro.VersionControl.Contracts.Models.Cache;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces.Background
{
    /// <summary>
    /// Service that provide Version Control background cached data access
    /// </summary>
    public interface IVcsBackgroundService
    {
        /// <summary>
        /// Retrieving status of SVN/GIT file.
        /// </summary>
        /// <param name="vcsProject">VCS Project of which file is part of.</param>
        /// <param name="filePath">File path for which we want status.</param>
        /// <returns>Status of specified file</returns>
        TVCSStatusSet GetStatus(IVcsProject vcsProject, string filePath);

        /// <summary>
        /// Background Retrieving status of SVN/GIT file
        /// </summary>
        /// <param name="vcsProject">VCS Project of which file is part of.</param>
        /// <param name="filePath">File path for which we want status.</param>
        /// <returns>Status of specified file</returns>
        TVCSStatusSet BackgroundGetStatus(IVcsProject vcsProject, string filePath);

        /// <summary>
        /// Get location in repository of current file path, if any
        /// </summary>
        /// <param name="vcsProject">VCS Project of which file is part of.</param>
        /// <param name="filePath">File path for which we want repository path.</param>
        /// <returns>Path to the file in the reposirtory</returns>
        string GetLocationInRepository(IVcsProject vcsProject, string filePath);

        /// <summary>
        /// Retrieve the cached statuses & information for files in a specified folder
        /// </summary>
        /// <param name="folderPath">Path of the folder</param>
        /// <param name="recursive">Recursive parameter (include files in subfolders)</param>
        /// <returns>List of status cache items</returns>
        IReadOnlyCollection<VcsProjectMetadata> GetCachedFilesInFolder(string folderPath, bool recursive);

        /// <summary>
        /// Invalidate statuses for specified project
        /// </summary>
        /// <param name="vcsProject">VCS Project for which statuses will be invalidated.</param>
        void Invalidate(IVcsProject vcsProject, RT_VCSFileNames.IVcsFileNames fileNames);
        /// <summary>
        /// Drops cached statuses without the notification the other Invalidate raises, and takes no
        /// project.
        /// </summary>
        void InvalidateSilently(RT_VCSFileNames.IVcsFileNames fileNames);

        /// <summary>
        /// An empty projectGuid means no project filter is applied.
        /// </summary>
        void InvalidateDirectoryTree(string path, string projectGuid = "");

        /// <summary>
        /// Retrieve history for a file
        /// </summary>
        /// <param name="vcsProject">VCS Project for which revision history will be pulled.</param>
        /// <param name="filePath">File path.</param>
        /// <returns>Collection of revision history</returns>
        IVcsRevisions GetRevisions(IVcsProject vcsProject, string filePath);

        /// <summary>
        /// Background variant of GetRevisions, for callers off the UI path.
        /// </summary>
        IVcsRevisions BackgroundGetRevisions(IVcsProject vcsProject, string filePath);

        /// <summary>
        /// Invalidates the caches of a path
        /// </summary>
        /// <param name="path">The path to erase cache from</param>
        /// <returns>List of paths invalidated for.</returns>
        /// <remarks>Used for external control</remarks>
        System.Collections.Generic.List<string> InvalidateItem(string path);

        /// <summary>
        /// Retrieves the cached status for item at specified path
        /// </summary>
        /// <param name="filePath">Path of the file to retrieve the status for.</param>
        /// <returns>
        /// Status for the file or null if nothing in cache for file.
        /// </returns>
        TVCSStatusSet? GetCachedStatus(string filePath);

    }

}
