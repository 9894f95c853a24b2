/*
 * Declares project-level version control commands. These include checking projects out, creating
 * or finding a VCS project, adding projects to a repository, check-in, commit, update, revert,
 * refresh, lock, unlock, and Git-style push with ahead and behind counts. Methods with the _NoUI
 * suffix receive every value as an argument. CheckoutProject_NoUI returns a success flag, while
 * the parameterless CheckoutProject returns a string.
 */
namespace Melnotro.VersionControl.Contracts.Interfaces
{
    public interface IVcsProjectCommandHandler
    {
        void Reinitialize();

        // Open
        string CheckoutProject();
        /// <summary>
        /// The two overloads differ only in the extra subjectGuid and serverGuid; both take a
        /// revisionID and return a bool.
        /// </summary>
        bool CheckoutProject_NoUI(RT_VcsInterfaces.IVcsDesignVault designVault, string localPath, string path, string relPath, int revisionID);
        bool CheckoutProject_NoUI(RT_VcsInterfaces.IVcsDesignVault designVault, string subjectGuid, string serverGuid, string localPath, string path, string relPath, int revisionID);
        RT_VcsInterfaces.IVcsProject CreateProject(RT_VcsInterfaces.IVcsProvider provider, RT_ClientServerInterface.IDXPProject project);
        RT_VcsInterfaces.IVcsProject GetVcsProjectFromPath(string path);
        void AddProjectToVCS(RT_VcsInterfaces.IVcsProject vcsProject, RT_VcsInterfaces.IVcsDesignVault designVault, string projectPath, string vcsPath);
        void OpenProject(RT_VcsInterfaces.IVcsProject project, string projectFullPath, bool isInitialOpen);

        // Version Control menu
        void CheckInProject(RT_VcsInterfaces.IVcsProject project, string stringProject
            , RT_VCSFileNames.IVcsFileNames fileNames);

        /// <summary>
        /// Unlike CheckInProject, has an optional checkProjectModified flag, false when omitted.
        /// </summary>
        void CommitProject(RT_VcsInterfaces.IVcsProject project, string stringProject
            , RT_VCSFileNames.IVcsFileNames fileNames, bool checkProjectModified = false);

        void UpdateProject(RT_VcsInterfaces.IVcsProject project, string projectPath, RT_VCSFileNames.IVcsFileNames fileNames);

        void Update(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents);
        
        /// <summary>
        /// Needs an IVcsProject2, not a plain IVcsProject, and takes the revision as a string.
        /// </summary>
        void RevertToRevision(RT_VcsInterfaces.IVcsProject2 project, string revision);

        void RefreshProject(RT_VcsInterfaces.IVcsProject project, string stringProject);

        // No UI commands
        bool AddProjectToVCS_NoUI(RT_VcsInterfaces.IVcsProject project, RT_VcsInterfaces.IVcsDesignVault designVault, RT_VCSFileNames.IVcsFileNames fileNames
            , string stringProject, string path, string comment);
        /// <summary>
        /// This overload returns nothing and takes no file names, while the one above returns a
        /// bool and also takes a file-name set and a project string.
        /// </summary>
        void AddProjectToVCS_NoUI(RT_VcsInterfaces.IVcsProject project, RT_VcsInterfaces.IVcsDesignVault designVault, string projectPath, string vcsPath, string comment);
        
        void Lock(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents, string comment);
        void Unlock(RT_VcsInterfaces.IVcsProject project, RT_VCSFileNames.IVcsFileNames documents);
        
        void Push(RT_VcsInterfaces.IVcsProject vcsProject, string projectFile);
        /// <summary>
        /// Ahead and behind counts are returned per VCS project as plain integers.
        /// </summary>
        int GetAheadCount(RT_VcsInterfaces.IVcsProject vcsProject);
        int GetBehindCount(RT_VcsInterfaces.IVcsProject vcsProject);
    }
}
