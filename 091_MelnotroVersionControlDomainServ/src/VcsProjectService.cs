namespace Melnotro.VersionControl.DomainServices
{
    using Contracts.Interfaces;
    using Contracts.Interfaces.Background;
    using Contracts.Interfaces.Models;
    using Contracts.Models;
    // using Contracts.Models.Enum; -- declared nowhere and nothing of it is used
    using Contracts.Models.Helpers;
    using DXP;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Class, that provide interface for project interaction with current VCS
    /// </summary>
    public class VcsProjectService : IVcsProjectService
    {
        // Good example of project saving format in DXP
        private const string BinarySaveFromat = "Binary";

        private const string GitIgnoreFileName = ".gitignore";

        private readonly RT_ClientServerInterface.IDXPWorkSpace workSpace;

        private readonly IVcsBackgroundService backgroundService;

        private readonly IFileSystemService fileSystemService;

        private readonly IVcsStatusService vcsStatusService;

        private readonly RT_ClientServerInterface.IClient client;

        /// <summary>
        /// The SVN link component service.
        /// </summary>
        private readonly ISvnDbLibService svnDblibService;

        public VcsProjectService(
            RT_ClientServerInterface.IDXPWorkSpace workSpace,
            RT_ClientServerInterface.IClient client,
            IVcsBackgroundService backgroundService,
            IFileSystemService fileSystemService,
            IVcsStatusService vcsStatusService,
            ISvnDbLibService svnDblibService)
        {
            this.workSpace = workSpace;
            this.backgroundService = backgroundService;
            this.fileSystemService = fileSystemService;
            this.vcsStatusService = vcsStatusService;
            this.client = client;
            this.svnDblibService = svnDblibService;
        }

        /// <summary>
        /// Indicates if specified document is in project
        /// </summary>
        /// <param name="projectFullPath">Full path to project.</param>
        /// <param name="documentPath">Full path to document</param>
        /// <returns></returns>
        public bool IsDocumentInProject(string projectFullPath, string documentPath)
        {
            // VCS project is project itself
            if (FileHelpers.IsSameFile(projectFullPath, documentPath))
            {
                return true;
            }

            if (FileHelpers.IsSameFile(Path.GetFileName(documentPath), GitIgnoreFileName))
            {
                return true;
            }

            var projectName = Path.GetFileName(projectFullPath);
            var documentPathWithoutExtension = Path.GetFileNameWithoutExtension(documentPath);
            var projectPathWithoutExtension = Path.GetFileNameWithoutExtension(projectName);
            var extension = Path.GetExtension(documentPath);
            // The variants file counts only when its base name matches the project's, e.g.
            // "Board.PrjPcb" owns "Board.PrjPcbVariants" but not "Other.PrjPcbVariants".
            if (extension != null && FileHelpers.IsSameFile(projectPathWithoutExtension, documentPathWithoutExtension)
                && extension.Equals(".PrjPcbVariants", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            // When the given path is the workspace file itself, the lookup is redirected to the
            // focused project, but only if that project has a rooted path; otherwise the workspace
            // path is kept.
            if (FileHelpers.IsSameFile(workSpace.DM_WorkspaceFileName(), projectName))
            {
                var focusedProjectPath = workSpace.DM_FocusedProject()?.DM_ProjectFullPath();

                if (Path.IsPathRooted(focusedProjectPath)) projectFullPath = focusedProjectPath;
            }

            // False when either the project or the document is not found in the workspace.
            return workSpace.DM_GetProjectFromPath(projectFullPath)?.DM_GetDocumentFromPath(documentPath) != null;
        }

        /// <summary>
        /// Returns DXP project by path to file in this project
        /// </summary>
        /// <param name="documentPath">Path to document in searched project</param>
        /// <returns></returns>
        public RT_ClientServerInterface.IDXPProject GetDxpProjectOfDocument(string documentPath)
        {
            var document = this.workSpace.DM_GetDocumentFromPath(documentPath);
            // A path that is not a document is tried as a project path, so a project file resolves
            // to its own project; null when neither matches.
            return document != null ? document.DM_Project() : this.workSpace.DM_GetProjectFromPath(documentPath);
        }

        /// <summary>
        /// Get VCS status for file of current project by file's VCS provider.
        /// </summary>
        /// <param name="fileOrFolderPath">
        /// File path to check status.
        /// </param>
        /// <returns>
        /// <see cref="RT_VcsInterfaces.TVCSStatusSet"/> of VCS status of <c>fileOrFolderPath</c>
        /// </returns>
        public RT_VcsInterfaces.TVCSStatusSet GetFileStatusForFileInCurrentProject(string fileOrFolderPath)
        {
            return this.backgroundService.BackgroundGetStatus(GetVcsProjectFromPath(fileOrFolderPath), fileOrFolderPath);
        }

        /// <summary>
        /// Get current focused IDXPProject's file path.
        /// </summary>
        /// <returns>
        /// Current focused IDXPProject's file path.
        /// </returns>
        public string GetCurrentDxpProjectFilePath()
        {
            return this.workSpace.DM_FocusedProject()?.DM_ProjectFullPath();
        }

        /// <summary>
        /// Get VCS status string for file of current project by file's VCS provider.
        /// </summary>
        /// <param name="fileOrFolderPath">
        /// File path to check status.
        /// </param>
        /// <returns>
        /// VCS status string of <c>fileOrFolderPath</c>.
        /// </returns>
        public string GetFileStatusStringInCurrentProject(string fileOrFolderPath)
        {
            var statusSet = GetFileStatusForFileInCurrentProject(fileOrFolderPath);
            return vcsStatusService.GetStatusString(statusSet);
        }

        /// <summary>
        /// Get repository location of <c>filePath</c>.
        /// </summary>
        /// <param name="filePath">
        /// The source of checked location.
        /// </param>
        /// <returns>
        /// Location of <c>filePath</c> in repository from this <c>filePath</c> file's VCS provider
        /// the repository.
        /// </returns>
        public string GetLocationInRepositoryInCurrentProject(string filePath)
        {
            return this.backgroundService.GetLocationInRepository(this.GetVcsProjectFromPath(filePath), filePath);
        }

        /// <summary>
        /// Get current DXP's IVcsProject
        /// </summary>
        /// <returns>
        /// Current DXP's IVcsProject
        /// </returns>
        public RT_VcsInterfaces.IVcsProject GetCurrentVcsProject()
        {
            return this.workSpace.DM_FocusedProject()?.DM_GetVCSProject() as RT_VcsInterfaces.IVcsProject;
        }

        /// <summary>
        /// Get list of DXP projects opened in current workspace with corresponding managed project GUID.
        /// </summary>
        /// <param name="managedProjectGuid">
        /// The SVN's GUID.
        /// Or git's URI.
        /// </param>
        /// <returns>
        /// List of <see cref="RT_ClientServerInterface.IDXPProject"/>
        /// interface of opened in current workspace as DXP document.
        /// </returns>
        public IEnumerable<RT_ClientServerInterface.IDXPProject> GetOpenProjectsByManagedGuid(string managedProjectGuid)
        {
            // Rejects empty input because projects with no managed GUID would otherwise all match
            // an empty key.
            if (string.IsNullOrEmpty(managedProjectGuid))
            {
                throw new ArgumentException("managedProjectGuid can not be null or empty string.");
            }
        
            var projects = new List <RT_ClientServerInterface.IDXPProject>();
            for (var i = 0; i < this.workSpace.DM_ProjectCount(); i++)
            {
                var project = this.workSpace.DM_Projects(i);
                // Case-insensitive, so GUIDs or URIs differing only in letter case select the same
                // projects.
                if (string.Equals(managedProjectGuid, project.DM_ManagedProjectGUID(), StringComparison.OrdinalIgnoreCase))
                {
                    projects.Add(project);
                }
            }

            return projects;
        }

        /// <summary>
        /// Gets the value of Project Preferences' 'Warning When Saving' option.
        /// </summary>
        /// <returns>
        /// The <see cref="TFileOwnershipWarningLevel"/> value of Project Preferences'
        /// 'Warning When Saving' option
        /// </returns>
        public RT_ClientServerInterface.TFileOwnershipWarningLevel GetWarningLevelSave()
        {
            // With no preferences available the strictest level, ALWAYS, is returned.
            return this.workSpace.DM_Preferences()?.GetFileOwnership_WarningLevelSave() ??
                   RT_ClientServerInterface.TFileOwnershipWarningLevel.ALWAYS;
        }

        public void MoveFile(string oldFullPath, string newFullPath)
        {
            // The document is looked up before the move, while it is still registered under the
            // old path.
            RT_ClientServerInterface.IServerDocument serverDocument = client.GetDocumentByPath(oldFullPath);
            var vcsProject = GetCurrentVcsProject();
            var fileMoved = MoveFileAndChangeItInVersionControl(oldFullPath, newFullPath, serverDocument, vcsProject);
            // When the version-control rename fails, neither the DXP project nor the cached status
            // is touched, so the document keeps its old path.
            if (fileMoved)
            {
                MoveFileInDxpProject(oldFullPath, newFullPath, serverDocument);
                InvalidateVcsProject(vcsProject, oldFullPath, newFullPath);
            }
        }

        public RT_VcsInterfaces.IVcsProject GetVcsProjectFromPath(string fileOrFolderPath)
        {
            // An empty path falls back to the focused project, never to null input handling
            // downstream.
            if (string.IsNullOrEmpty(fileOrFolderPath))
            {
                return GetCurrentVcsProject();
            }

            // SVN link library paths are checked first because they do not belong to any DXP
            // project.
            if (svnDblibService.IsSvnDblibPath(fileOrFolderPath))
            {
                return this.svnDblibService.GetWorkingFolderVCSProject();
            }

            var document = this.workSpace.DM_GetDocumentFromPath(fileOrFolderPath);
            var project = document != null ? document.DM_Project() : this.workSpace.DM_GetProjectFromPath(fileOrFolderPath);
            if (project == null)
            {
                // Return focused project, when file is don't belong to any opened DXP project - this is
                // VCS library case when file is belongs to selected but not opened
                // yet DXP project. It is a case for VcsProjectService.GetCurrentVcsProject() also
                // But this function can not be used here because it will produce endless loop.
                project = this.workSpace.DM_FocusedProject();
            }

            // Null when no project is found and none is focused, or when its VCS project is not an
            // IVcsProject.
            return project?.DM_GetVCSProject() as RT_VcsInterfaces.IVcsProject;
        }

        private void InvalidateVcsProject(RT_VcsInterfaces.IVcsProject vcsProject, string oldFullPath, string newFullPath)
        {
            // Without a VCS project there is no cached status to refresh.
            if (vcsProject is object)
            {
                // Both paths are invalidated so the old entry disappears and the new one gets a
                // fresh status.
                var vcsFileNames = new VcsFileNames();
                vcsFileNames.Add(oldFullPath);
                vcsFileNames.Add(newFullPath);

                backgroundService.Invalidate(vcsProject, vcsFileNames);
            }
        }

        private bool MoveFileAndChangeItInVersionControl(string fullPath, string newFullPath,    RT_ClientServerInterface.IServerDocument serverDocument, RT_VcsInterfaces.IVcsProject vcsProject)
        {
            //We got all data we need about current document
            serverDocument?.ReleaseFileOwnership();

            bool fileMoved;
            //If document is under version control we must handle this accurately
            if (vcsProject is object &&
                this.backgroundService
                .BackgroundGetStatus(vcsProject, fullPath)
                .GetValues()
                .Contains(RT_VcsInterfaces.TVCSStatus.IDE_VCS_CONTROLLED))
            {
                // The provider reports success with 0; any other result means the file was not
                // renamed.
                fileMoved = vcsProject.Rename(fullPath, newFullPath) == 0;
            }
            else
            {
                // Files outside version control are moved on disk only, and the move is assumed to
                // succeed.
                fileSystemService.FileMove(fullPath, newFullPath);
                fileMoved = true;
            }

            return fileMoved;
        }

        private void MoveFileInDxpProject(string oldFullPath, string newFullPath, RT_ClientServerInterface.IServerDocument serverDocument)
        {
            //If moved document is a part of a DXP project we must update it
            if (this.workSpace.DM_GetDocumentFromPath(oldFullPath) is null == false)
            {
                UpdateDxpProject(serverDocument, oldFullPath, newFullPath);


                //If moved document is a DXP project it self we refresh it anyway
            }
            else
            {
                var project = this.workSpace.DM_GetProjectFromPath(oldFullPath);
                if (project is null == false && serverDocument is null == false)
                {
                    // The modified date is saved and restored around the save so that rewriting
                    // the project file under its new name does not mark it as changed.
                    var modifiedDate = serverDocument.GetFileModifiedDate();
                    serverDocument.SetFileName(newFullPath);
                    serverDocument.DoFileSave(BinarySaveFromat);
                    serverDocument.SetFileModifiedDate(modifiedDate);
                    project.DM_RefreshInWorkspaceForm();
                }
            }

            //Concreting DXP's document after all operation for they to become correct to open with DXP
            if (serverDocument is null == false)
            {
                //We installed everything we needed at this document's object
                serverDocument.AcquireFileOwnership();
                //We notify DXP of it
                this.client.BroadcastNotification(new DXP.DocumentNotification(300, serverDocument, null));
            }
        }

        private void UpdateDxpProject(RT_ClientServerInterface.IServerDocument serverDocument, string oldFullPath,
            string newFullPath)
        {
            if (serverDocument is null == false)
            {
                var modifiedDate = serverDocument.GetFileModifiedDate();
                serverDocument.SetFileName(newFullPath);
                serverDocument.SetFileModifiedDate(modifiedDate);
            }

            // Every project holding the old path is updated, not only the focused one; the free
            // documents project is skipped.
            for (int i = 0; i < this.workSpace.DM_ProjectCount(); i++)
            {
                var project = this.workSpace.DM_Projects(i);
                if (project != this.workSpace.DM_FreeDocumentsProject())
                {
                    if (project.DM_GetDocumentFromPath(oldFullPath) is null == false)
                    {
                        // Removed before added, so a project never lists the same document under
                        // both paths.
                        project.DM_RemoveSourceDocument(oldFullPath);
                        project.DM_AddSourceDocument(newFullPath);
                        project.DM_RefreshInWorkspaceForm();
                    }
                }
            }
        }

        public bool IsProjectFolder(string path)
        {
            // Compares against the focused project's folder; with no focused project the folder is
            // null.
            return FileHelpers.IsSameFolder(Path.GetDirectoryName(GetCurrentDxpProjectFilePath()), path);
        }

        public IReadOnlyCollection<IVcsProjectInfo> GetProjectRootFolders(string projectPath)
        {
            // The requested project always comes first, keyed by an empty string when the path is
            // null, so the result is never empty.
            var vcsProjectInfos = new Dictionary<string, IVcsProjectInfo>
            {
                [projectPath ?? string.Empty] = new VcsProjectInfo
                {
                    ProjectFullPath = projectPath,
                    ProjectFolder   = string.IsNullOrEmpty(projectPath) ? null : Path.GetDirectoryName(projectPath)
                }
            };

            if (string.IsNullOrEmpty(projectPath))
            {
                return vcsProjectInfos.Values.ToList();
            }

            var dxpProject = workSpace.DM_GetProjectFromPath(projectPath);

            if (dxpProject is null)
            {
                return vcsProjectInfos.Values.ToList();
            }

            // Projects with no usable VCS project report only their own folder.
            if (dxpProject.DM_GetVCSProject() is not RT_VcsInterfaces.IVcsProject)
            {
                return vcsProjectInfos.Values.ToList();
            }

            // Logical and generated documents are both scanned, since either may live in a
            // subproject with its own root folder.
            var logicalDocuments = Enumerable.Range(0, dxpProject.DM_LogicalDocumentCount())
                                             .Select(i => dxpProject.DM_LogicalDocuments(i));

            var generatedDocuments = Enumerable.Range(0, dxpProject.DM_GeneratedDocumentCount())
                                               .Select(i => dxpProject.DM_GeneratedDocuments(i));

            var dxpWorkspace = GlobalVars.DXPWorkSpace;
            foreach (var document in logicalDocuments.Concat(generatedDocuments))
            {
                var documentProject = dxpWorkspace.DM_GetProjectFromPath(document.DM_FullPath());
                // Each distinct owning project is added once; documents of the requested project
                // itself are skipped by this key check.
                if (documentProject is null || vcsProjectInfos.Keys.Contains(documentProject.DM_ProjectFullPath()))
                {
                    continue;
                }

                var projectFullPath = documentProject.DM_ProjectFullPath();
                vcsProjectInfos.Add(projectFullPath, new VcsProjectInfo
                {
                    ProjectFullPath = projectFullPath,
                    ProjectFolder   = Path.GetDirectoryName(projectFullPath)
                });
            }

            return vcsProjectInfos.Values.ToList();
        }
    }
}
