using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Melnotro.VersionControl.Contracts.Interfaces.Models;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// Service that provide Version Control folders and subsfolders handling.
    /// </summary>
    public interface IVcsProjectService
    {
        /// <summary>
        /// True when documentPath belongs to the project at projectFullPath.
        /// </summary>
        bool IsDocumentInProject(string projectFullPath, string documentPath);

        /// <summary>
        /// The "current" members resolve against the project focused in the application.
        /// </summary>
        string GetCurrentDxpProjectFilePath();
        RT_ClientServerInterface.IDXPProject GetDxpProjectOfDocument(string documentPath);
        /// <summary>
        /// More than one open project can share the same managed GUID, hence the sequence.
        /// </summary>
        IEnumerable<RT_ClientServerInterface.IDXPProject> GetOpenProjectsByManagedGuid(string managedProjectGuid);

        /// <summary>
        /// Accepts either a file or a folder path.
        /// </summary>
        TVCSStatusSet GetFileStatusForFileInCurrentProject(string fileOrFolderPath);
        string GetFileStatusStringInCurrentProject(string fileOrFolderPath);
        string GetLocationInRepositoryInCurrentProject(string filePath);

        /// <summary>
        /// Gets the vcs project of the current DXP project.
        /// </summary>
        /// <returns>The current vcs project.</returns>
        IVcsProject GetCurrentVcsProject();

        //Return the vcs project of the given path
        IVcsProject GetVcsProjectFromPath(string fileOrFolderPath);

        //Get Warning level of Save
        RT_ClientServerInterface.TFileOwnershipWarningLevel GetWarningLevelSave();

        /// <summary>
        /// Moves the file in both the file system and version control.
        /// </summary>
        void MoveFile(string fullPath, string newFullPath);
        /// <summary>
        /// A project folder holds Version Control/version.SVN or version.GIT, as described in
        /// IVcsFolderService.
        /// </summary>
        bool IsProjectFolder(string path);
        /// <summary>
        /// Returns one entry per version control root under the project.
        /// </summary>
        IReadOnlyCollection<IVcsProjectInfo> GetProjectRootFolders(string projectPath);
        
    }
}
