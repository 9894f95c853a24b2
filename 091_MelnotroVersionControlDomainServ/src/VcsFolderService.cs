/*
 * Builds the folder tree models for a version-control browser from the file system, the
 * workspace's projects and the current VCS project's status. CreateFolderModel fills a FolderModel
 * through UpdateFolderModel, which asks the project service for status and repository location,
 * and the workspace for document membership. GetFolders lists the filtered child folders of one
 * folder, and GetTopLevelFolders finds the roots for a project. ExpandFolderToPath then calls
 * GetFolders recursively to open the branch that leads to a document, and NewFolder and
 * RenameFolder change folders on disk and keep project membership in step.
 */
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using Melnotro.VersionControl.DomainServices.Properties;


namespace Melnotro.VersionControl.DomainServices
{
    [Component(ComponentType = typeof(IVcsFolderService), IsDefault = true)]
    public class VcsFolderService : IVcsFolderService
    {
        private readonly IDXPWorkSpace workSpace;
        private readonly IVcsProjectService vcsProjectService;
        private readonly IFileSystemService fileSystemService;
        private readonly ISvnDbLibService vcsSvnDblibService;
        private readonly IVcsProviderManager vcsProviderManager;

        /// <summary>
        /// Metadata folder names that are hidden from listings; the comparison goes through
        /// IsSameFolder, not plain string equality.
        /// </summary>
        private const string SvnFolderName1 = ".svn";
        private const string SvnFolderName2 = "_svn";
        private const string CvsFolderName = "CVS";
        private const string GitFolderName = ".git";
        private const string HistoryFolderName = "History";
        /// <summary>
        /// Compared with the project service's status string ignoring case, so "INCONSISTENT" also
        /// sets IsInconsistent.
        /// </summary>
        private const string InconsistentStatus = "Inconsistent";

        public VcsFolderService(IDXPWorkSpace workSpace, IVcsProjectService vcsProjectService, IFileSystemService fileSystemService, ISvnDbLibService vcsSvnDblibService, IVcsProviderManager vcsProviderManager)
        {
            this.workSpace = workSpace;
            this.vcsProjectService = vcsProjectService;
            this.fileSystemService = fileSystemService;
            this.vcsSvnDblibService = vcsSvnDblibService;
            this.vcsProviderManager = vcsProviderManager;
        }

        /// <summary>
        /// Folder is the last path segment and Path has any trailing separators removed, so
        /// "C:\A\B\" gives Path "C:\A\B"; projectFile is passed on to decide IsOutsideProject.
        /// </summary>
        public FolderModel CreateFolderModel(string folder, string projectFile)
        {
            FolderModel folderModel = new FolderModel()
            {
                Folder = Path.GetFileName(folder),
                Path = folder.TrimEnd(Path.DirectorySeparatorChar)
            };
            UpdateFolderModel(folderModel, projectFile);
            return folderModel;
        }

        /// <summary>
        /// Recomputes every derived flag from folder.Path, so it can refresh an existing model
        /// after the disk or repository changes.
        /// </summary>
        public void UpdateFolderModel(FolderModel folder, string projectFile)
        {
            var vcsStatusString = vcsProjectService.GetFileStatusStringInCurrentProject(folder.Path);

            var locationInRepository = vcsProjectService.GetLocationInRepositoryInCurrentProject(folder.Path);
            folder.DesignVaultName = vcsProjectService.GetCurrentVcsProject()?.DesignVaultName();
            folder.ContainsAnyProjectFolders = ContainsAnyProjectFolders(folder.Path);
            folder.LocationInRepository = locationInRepository;
            folder.IsInconsistent = !string.IsNullOrEmpty(vcsStatusString) && string.Equals(vcsStatusString, InconsistentStatus, StringComparison.InvariantCultureIgnoreCase);
            folder.IsOutsideProject = IsFolderOutsideProject(folder.Path, projectFile);
            // A folder counts as linked only when the repository returns a non-empty location for
            // it.
            folder.IsLinked = !string.IsNullOrEmpty(locationInRepository);
            // Path.GetFileName returns an empty string for a root such as "C:\", so the display
            // name falls back to the trimmed path "C:".
            if(string.IsNullOrEmpty(folder.Folder))
                folder.Folder = folder.Path;
        }

        /// <summary>
        /// Returns true when any logical or generated document of the project that owns folderPath
        /// has a full path that begins with folderPath, ignoring case; it returns false for a blank
        /// path or when no project owns the path.
        /// </summary>
        public bool ContainsAnyProjectFolders(string folderPath)
        {
            if (!string.IsNullOrWhiteSpace(folderPath))
            {
                var project = workSpace.DM_GetProjectFromPath(folderPath);
                if(project == null)
                    return false;

                for (int iLogicalDocIdx = 0; iLogicalDocIdx < project.DM_LogicalDocumentCount(); iLogicalDocIdx++)
                {
                    if (project.DM_LogicalDocuments(iLogicalDocIdx).DM_FullPath().StartsWith(folderPath, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }

                for (int iLogicalDocIdx = 0; iLogicalDocIdx < project.DM_GeneratedDocumentCount(); iLogicalDocIdx++)
                {
                    if (project.DM_GeneratedDocuments(iLogicalDocIdx).DM_FullPath().StartsWith(folderPath, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stops at the first qualifying child, so it costs at most one status query per child;
        /// unlike GetFolders it does not skip History, hidden entries or non-directories.
        /// </summary>
        public bool HasSubfolders(string folderPath, bool includeAll)
        {
            var subFolders = fileSystemService.GetChildFolders(folderPath, false);
            foreach (var childFolder in subFolders)
            {
                var folderName = fileSystemService.GetFolderName(childFolder);
                if (!folderName.IsSameFolder(SvnFolderName1) && !folderName.IsSameFolder(SvnFolderName2) &&
                !folderName.IsSameFolder(CvsFolderName) && !folderName.IsSameFolder(GitFolderName))
                {
                    // With includeAll false, a child only counts when IsUnderVersionControl
                    // reports it.
                    if (includeAll || IsUnderVersionControl(childFolder))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the status values reported for the path include vcsUnknown.
        /// </summary>
        public bool IsUnderVersionControl(string folderPath)
        {
            var leftStatuses = vcsProjectService.GetFileStatusForFileInCurrentProject(folderPath).GetValues();
            return leftStatuses.Contains(TVCSStatus.vcsUnknown);
        }

        /// <summary>
        /// Returns false for the project's own folder, and for a folder below it that holds at
        /// least one file the project service reports as a document of projectFile. Every other
        /// case returns true, including relative paths and an empty projectFile.
        /// </summary>
        public bool IsFolderOutsideProject(string folderPath, string projectFile)
        {
            if(Path.IsPathRooted(folderPath) && Path.IsPathRooted(projectFile))
            {
                var projectFolder = (Path.GetDirectoryName(projectFile));
                if (folderPath.IsSameFolder(projectFolder))
                    return false;

                if (projectFolder != null && folderPath.StartsWith(projectFolder, StringComparison.OrdinalIgnoreCase))
                {
                    //If there is at least one file under the folder that is a project file, show it
                    return !fileSystemService.GetFiles(folderPath, true).Any(file=>vcsProjectService.IsDocumentInProject(projectFile, file));
                }
            }

            return true;
        }

        /// <summary>
        /// Returns an empty list for a blank path. Each child that passes the filters gets a model
        /// built against the current project file, not against a caller-supplied one.
        /// </summary>
        public IList<FolderModel> GetFolders(string folderPath, bool includeAll)
        {
            IList<FolderModel> folders = new List<FolderModel>();
            if (string.IsNullOrWhiteSpace(folderPath))
                return folders;
            var subFolders = fileSystemService.GetChildFolders(folderPath, false);
            foreach (var childFolder in subFolders)
            {
                var folderName = fileSystemService.GetFolderName(childFolder);
                if (!folderName.IsSameFolder(SvnFolderName1) && !folderName.IsSameFolder(SvnFolderName2) && 
                    !folderName.IsSameFolder(CvsFolderName) && !folderName.IsSameFolder(HistoryFolderName) && !folderName.IsSameFolder(GitFolderName))
                {
                    // Hidden children and entries that are not directories are dropped even when
                    // includeAll is true.
                    if ((includeAll || IsUnderVersionControl(childFolder)) && !fileSystemService.IsHiddenPath(childFolder) &&
                        fileSystemService.IsDirectory(childFolder))
                    {
                        FolderModel folder = CreateFolderModel(childFolder, vcsProjectService.GetCurrentDxpProjectFilePath());
                        folders.Add(folder);
                    }
                }
            }
            return folders;
        }

        public ObservableItemsCollection<FolderModel> GetSvnDbLibTopLevelFolders()
        {
            // The empty project file makes IsFolderOutsideProject return true for every folder
            // here, and the result is ordered by display name.
            return new ObservableItemsCollection<FolderModel>(vcsSvnDblibService.GetCurrentSvnDbLibTopLevelFolders().Select(f => CreateFolderModel(f, string.Empty)).OrderBy(f => f.Folder));
        }

        /// <summary>
        /// Returns null when projectPath is blank or does not resolve to an IDXPProject. Otherwise
        /// the roots are the project folder plus any existing document folders that the project
        /// folder starts with. For a project C:\P\Sub\x.PrjPcb with a document in C:\P, both
        /// C:\P\Sub and C:\P are roots.
        /// </summary>
        public ObservableItemsCollection<FolderModel> GetTopLevelFolders(string projectPath, string documentPath)
        {
            if (string.IsNullOrWhiteSpace(projectPath))
                return null;
            
            if (!(workSpace.DM_GetProjectFromPath(projectPath) is IDXPProject project))
            {
                return null;
            }

            var topLevelFolders = new List<string>();

            string projectFolder = Path.GetDirectoryName(project.DM_ProjectFullPath());
            if (projectFolder != null)
                topLevelFolders.Add(projectFolder);


            for (int i = 0; i < project.DM_LogicalDocumentCount(); i++)
            {
                var documentFolder = Path.GetDirectoryName(project.DM_LogicalDocuments(i).DM_FullPath());
                if (documentFolder != null && projectFolder != null && projectFolder.StartsWith(documentFolder, StringComparison.OrdinalIgnoreCase))
                {
                    if(fileSystemService.IsDirectoryExists(documentFolder))
                        topLevelFolders.Add(documentFolder);
                }
            }

            // ORDER CORECTION
            // when document folder is before project folder in list
            // project folder is moved first in list and all other before.
            topLevelFolders = topLevelFolders.Distinct().ToList();
            // Distinct and Sort make equal paths collapse and give a stable order before the
            // reordering loop. The final Sort at the end sets the order that is returned.
            topLevelFolders.Sort();
            for (var i = 0; i < topLevelFolders.Count; i++)
            {
                var folderPath = topLevelFolders[i];
                if (projectFolder == null || folderPath.StartsWith(projectFolder, StringComparison.OrdinalIgnoreCase))
                {
                    topLevelFolders.RemoveAt(i);
                    topLevelFolders.Insert(0, folderPath);
                }
            }
            topLevelFolders.Sort();

            var folders = topLevelFolders.Select(f => CreateFolderModel(f, vcsProjectService.GetCurrentDxpProjectFilePath())).ToArray();
            // When a document path is given, the first root whose path plus a separator equals it
            // stops the scan. Any root that prefixes it is expanded down to it, so documentPath is
            // expected to end with a separator.
            if (!string.IsNullOrEmpty(documentPath))
            {
                for (var i = 0; i < folders.Length; i++)
                {
                    var folder = folders[i];
                    if (documentPath.Equals(folder.Path + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    {
                        return new ObservableItemsCollection<FolderModel>(folders);
                    }
                    if (documentPath.StartsWith(folder.Path + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    {
                        ExpandFolderToPath(documentPath, ref folder);
                    }
                }
            }
            return new ObservableItemsCollection<FolderModel>(folders);
        }

        /// <summary>
        /// Loads all children of currentFolder with includeAll true, marks the child that exactly
        /// matches documentFolder as selected, and recurses into a child that is a prefix of it.
        /// Each level adds its children to Folders before checking them, so the whole chain ends up
        /// populated.
        /// </summary>
        private void ExpandFolderToPath(string documentFolder, ref FolderModel currentFolder)
        {
            GetFolders(currentFolder.Path, true).ToList().ForEach(currentFolder.Folders.Add);
            foreach (var folder in currentFolder.Folders.ToArray())
            {
                var childFolder = folder;
                if (documentFolder.Equals(childFolder.Path + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    childFolder.IsSelected = true;
                    break;
                }
                if (documentFolder.StartsWith(childFolder.Path + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    ExpandFolderToPath(documentFolder, ref childFolder);
                }
            }
        }

        public void RenameFolder(string oldFolderPath, string newFolderPath)
        {
            // Given as the per-file callback to CopyDirectory: when the old file belongs to a
            // project, the old path is removed from that project and the new path is added.
            Action<string, string> copyAfterAll = (oldFile, newFile) =>
            {
                if (workSpace.DM_GetDocumentFromPath(oldFile)?.DM_Project() is IDXPProject project)
                {
                    project.DM_RemoveSourceDocument(oldFile);
                    project.DM_AddSourceDocument(newFile);
                }
            };

            fileSystemService.CopyDirectory(new DirectoryInfo(oldFolderPath), newFolderPath, true, copyAfterAll);
            // The old folder is deleted only after the copy, so the callback can still resolve
            // documents by their old paths.
            fileSystemService.DeleteFolder(oldFolderPath, true);
        }

        /// <summary>
        /// Tries the resource name first, then appends 1, 2 and so on. If the name N and N1 exist,
        /// the loop tries N1 and then stops at N2; the new folder's model uses the current project
        /// file.
        /// </summary>
        public FolderModel NewFolder(string parentFolderPath)
        {
            int newFolderIndex = 1;
            var newFolderName = Resource.NewFolderName;

            var newFolderPath = Path.Combine(parentFolderPath, newFolderName);
            while (fileSystemService.IsDirectoryExists(newFolderPath))
            {
                newFolderName = Resource.NewFolderName + newFolderIndex;
                newFolderPath = Path.Combine(parentFolderPath, newFolderName);
                newFolderIndex++;
            }

            return CreateFolderModel(fileSystemService.CreateDirectory(newFolderPath), vcsProjectService.GetCurrentDxpProjectFilePath());
        }
    }
}
