/*
 * Lists the files a version-control panel shows for a folder, builds a display model for each
 * file, and deletes files with user confirmation. Listing merges files found on disk with files
 * known to the background status cache. It then drops ownership marker files and, for git
 * projects, ignored files. Changed and outdated views filter that list by each file's cached
 * status sets. Deletion runs in order: confirm, strip files owned by others, resolve read-only
 * files, close and detach documents, then delete through the VCS project or the file system, and
 * finally invalidate cached statuses.
 */
using Melnotro.Dxp.Classes;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using Melnotro.VersionControl.Contracts.Models.Helpers;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using RT_VCSFileNames;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melnotro.VersionControl.DomainServices
{
    public class VcsFileService : IVcsFileService
    {
        /// <summary>
        /// Files with this extension are never listed; the comparison ignores case.
        /// </summary>
        private const string SourceSafeExtension = ".scc";
        private const string OpenObjectCommand = "WorkspaceManager:OpenObject";
        private const string OpenObjectCommandParameterFormat = "FileName={0}";

        /// <summary>
        /// A file with any of these statuses counts as changed, in addition to files needing a
        /// conflict merge and files with no status at all.
        /// </summary>
        private static readonly TVCSStatus[] ModifiedStatuses =
        {
            TVCSStatus.vcsm_CheckedInOther,
            TVCSStatus.vcsm_CheckedOut
        };

        /// <summary>
        /// A file with any of these statuses counts as outdated in GetOutdatedFiles.
        /// </summary>
        private static readonly TVCSStatus[] OutdatedStatuses =
        {
            TVCSStatus.vcsm_Moved,
            TVCSStatus.vcsm_Missing,
            TVCSStatus.vcsm_OutOfDate,
            TVCSStatus.vcsm_OutOfDateOther,
            TVCSStatus.vcsm_Added
        };

        private readonly IClient client;
        private readonly IVcsProjectService vcsProjectService;
        private readonly IFileSystemService fileSystemService;
        private readonly IVcsBackgroundService backgroundService;
        private readonly IDXPWorkSpace workSpace;
        private readonly IUIService uiService;
        private readonly IVcsFileNamesFactory fileNamesFactory;
        private readonly IIconFileImageExtractorService fileIconService;
        /// <summary>
        /// Matches names beginning with "~$" and ending in "_loc", for example
        /// "~$Board.PcbDoc_loc". Such files are dropped from every listing.
        /// </summary>
        private readonly Regex ownershipFilePattern = new Regex("^~\\$.+_loc$");

        public VcsFileService(IClient client, IVcsProjectService vcsProjectService, IIconFileImageExtractorService fileIconService, IFileSystemService fileSystemService, IVcsBackgroundService backgroundService, IDXPWorkSpace workSpace, IUIService uiService , IVcsFileNamesFactory fileNamesFactory)
        {
            this.client = client;
            this.vcsProjectService = vcsProjectService;
            this.fileIconService = fileIconService;
            this.fileSystemService = fileSystemService;
            this.backgroundService = backgroundService;
            this.workSpace = workSpace;
            this.uiService = uiService;
            this.fileNamesFactory = fileNamesFactory;
        }

        /// <summary>
        /// A missing folder gives an empty list. Otherwise the disk and cache candidates are
        /// filtered and each survivor becomes a FileModel.
        /// </summary>
        public ICollection<FileModel> GetFiles(string folderPath, bool hideProjectFilesNotInProject, string projectPath)
        {
            if (!fileSystemService.IsDirectoryExists(folderPath))
            {
                return new List<FileModel>();
            }

            // Only git projects provide an ignore list. For any other project type, or none, the
            // ignore filter is skipped.
            bool hasIgnoredFiles = TryGetIgnoredFiles(folderPath, out HashSet<string> ignoredFiles);

            IEnumerable<string> files = GetFilesToDisplay(folderPath, hideProjectFilesNotInProject, projectPath)
                .Where(filePath => !this.ownershipFilePattern.IsMatch(Path.GetFileName(filePath)));

            if (hasIgnoredFiles)
            {
                // Paths are compared with the case-insensitive set, but only on exact full-path
                // text. A file must appear in the ignore list in the same path form the listing
                // produces to be dropped.
                files = files.Where(filePath => !ignoredFiles.Contains(filePath));
            }

            return files
                .Select(fileInfo => CreateFileModel(fileInfo, projectPath))
                .ToList();
        }

        /// <summary>
        /// The set is always created, even when false is returned, so the out value is never null.
        /// </summary>
        private bool TryGetIgnoredFiles(string folderPath, out HashSet<string> ignoredFiles)
        {
            ignoredFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            var vcsProject = this.vcsProjectService.GetVcsProjectFromPath(folderPath) as IGitVcsProject;
            if (vcsProject is null)
            {
                return false;
            }

            var vcsFileNames = vcsProject.GetIgnoredFiles();
            if (vcsFileNames is null)
            {
                return false;
            }

            // The collection is indexed from 0 to GetCount() minus 1. Duplicates differing only in
            // case collapse because of the set's comparer.
            int count = vcsFileNames.GetCount();
            for (int i = 0; i < count; i++)
            {
                string path = vcsFileNames.GetItems(i);
                if (!ignoredFiles.Contains(path))
                {
                    ignoredFiles.Add(path);
                }
            }

            return true;
        }

        public ICollection<FileModel> GetChangedFiles(string folderPath, bool hideProjectFilesNotInProject, string projectPath)
        {
            // Statuses are looked up against the current VCS project, not a project derived from
            // folderPath. Each file costs one background status call.
            IVcsProject vcsProject = vcsProjectService.GetCurrentVcsProject();
            return GetFiles(folderPath, hideProjectFilesNotInProject, projectPath)
                .Where(f => IsChangedFileStatus(backgroundService.BackgroundGetStatus(vcsProject, f.FullName).GetValues()))
                .ToList();
        }

        public ICollection<FileModel> GetOutdatedFiles(string folderPath, bool hideProjectFilesNotInProject, string projectPath)
        {
            IVcsProject vcsProject = vcsProjectService.GetCurrentVcsProject();
            return GetFiles(folderPath, hideProjectFilesNotInProject, projectPath)
                .Where(f => IsOutdatedFileStatus(backgroundService.BackgroundGetStatus(vcsProject, f.FullName).GetValues()))
                .ToList();
        }

        /// <summary>
        /// Gathers the display fields from several sources: the client for caption and
        /// open-document state, the project service for membership and status, the icon service,
        /// and the workspace for focus. IsModified is false when the file is not open as a
        /// document.
        /// </summary>
        public FileModel CreateFileModel(string filePath, string projectPath)
        {
            string file = Path.GetFileName(filePath);
            IServerDocument srvDoc = client.GetDocumentByPath(filePath);

            var fileModel = new FileModel
            {
                File = file,
                Kind = client.GetDocumentCaptionFromDocumentPath(filePath), 
                FullName = filePath,
                IsHidden = fileSystemService.IsHiddenPath(filePath),
                IsDocumentInProject = vcsProjectService.IsDocumentInProject(projectPath, filePath),
                StatusString = vcsProjectService.GetFileStatusStringInCurrentProject(filePath),
                Status = vcsProjectService.GetFileStatusForFileInCurrentProject(filePath),
                Icon = fileIconService.GetImageFromFileName(file, true),
                IsModified = srvDoc?.GetModified() ?? false,
                IsFocusedDocument = IsFocusedDocument(filePath)
            };
 
            // Cached entries can be listed without existing on disk, for example checked-out
            // files. Size and date properties are filled only for files that exist.
            if (fileSystemService.IsFileExists(filePath))
            {
                fileSystemService.SetFileProperties(fileModel);
            }

            return fileModel;
        }

        private bool IsFocusedDocument(string filePath)
        {
            // With no focused document, no file is marked focused. FileHelpers decides whether two
            // paths name the same file.
            IDXPDocument focusedDocument = workSpace.DM_FocusedDocument();

            return focusedDocument != null && FileHelpers.IsSameFile(focusedDocument.DM_FullPath(), filePath);
        }

        /// <summary>
        /// Returns the files that were sent for deletion, VCS-controlled ones first, then the
        /// others. The list is empty when the user declines, or when filtering removes every file.
        /// </summary>
        public IVcsFileNames DeleteFiles(IVcsFileNames fileNames)
        {
            IVcsFileNames notDeleted = new VcsFileNames();
            IVcsProject vcsProject = vcsProjectService.GetCurrentVcsProject();
            // For a single file the message names it, for example "<prompt> 'C:\a.SchDoc' ?". For
            // several files a generic message is used.
            string fileList = (fileNames.GetCount() == 1) ? Properties.Resource.DeleteCommand_SingleFileConfirmation + " '" + fileNames.GetItems(0) + "' ?" :
                                                            Properties.Resource.DeleteCommand_MultipleFileConfirmation;
            if (!this.uiService.GetUserConfirmation(fileList))
            {
                return notDeleted;
            }

            // Files owned by others are removed first, using the save warning level from the
            // project service. The read-only filter below then sees what remains.
            DXP.Utils.FileOwnershipRemoveFilesOwnedByOther(fileNamesFactory.ConvertToStringList(fileNames), vcsProjectService.GetWarningLevelSave());

            IVcsFileNames filteredFileNamesPath = FilterVcsFileNamesForDeletion(fileNames); // Filter for read only items

            int filteredFileCount = filteredFileNamesPath.GetCount();
            if (filteredFileCount > 0)
            {
                var fileNamesInVcsProject = new VcsFileNames();
                var fileNamesInGitVcsProjectOrNonControlledProject = new List<string>();
                for (int i = 0; i < filteredFileCount; i++)
                {
                    string file = filteredFileNamesPath.GetItems(i);
                    // Each file is routed by its owning project. Only files whose project returns
                    // an IVcsProject go to the VCS delete. Git-controlled and uncontrolled files
                    // are deleted from disk directly.
                    var prj = DXP.Utils.GetProjectOfDocument(file, false);
                    if (prj?.DM_GetVCSProject() is IVcsProject)
                    {
                        fileNamesInVcsProject.Add(file);
                    }
                    else
                    {
                        fileNamesInGitVcsProjectOrNonControlledProject.Add(file);
                    }
                    // The document is closed and detached from every project before any deletion,
                    // so nothing still holds it open when it is removed.
                    CloseDocument(file);
                    RemoveDocumentFromProject(file);
                }
                // Files routed to the VCS list are deleted only when a current VCS project exists.
                // They are added to the returned list either way.
                if (vcsProject != null && fileNamesInVcsProject.GetCount() > 0)
                {
                    vcsProject.Delete(fileNamesInVcsProject);
                }

                foreach (string fileToDelete in fileNamesInGitVcsProjectOrNonControlledProject)
                {
                    fileSystemService.DeleteFile(fileToDelete);
                }

                // Cached statuses for every processed file are dropped, so later listings query
                // them again.
                backgroundService.InvalidateSilently(filteredFileNamesPath);
                notDeleted.AddStrings(fileNamesInVcsProject);
                notDeleted.AddStrings(this.fileNamesFactory.CreateFromFileNames(fileNamesInGitVcsProjectOrNonControlledProject));
            }

            return notDeleted;
        }

        private bool IsChangedFileStatus(TVCSStatus[] statuses)
        {
            // An empty status set counts as changed. For example, [vcsm_CheckedOut] gives true and
            // [vcsm_OutOfDate] gives false.
            return !statuses.Any() ||
                   statuses.Intersect(ModifiedStatuses).Any() ||
                   statuses.Contains(TVCSStatus.vcsm_ConflictMergeRequired);
        }

        private bool IsOutdatedFileStatus(TVCSStatus[] statuses)
        {
            return statuses.Intersect(OutdatedStatuses).Any();
        }

        private void RemoveDocumentFromProject(string documentPath)
        {
            // Every workspace project except the free-documents project drops the document and
            // refreshes its panel.
            int projectCount = this.workSpace.DM_ProjectCount();
            for (int i = 0; i < projectCount; i++)
            {
                var project = workSpace.DM_Projects(i);
                if (project != workSpace.DM_FreeDocumentsProject())
                {
                    project.DM_RemoveSourceDocument(documentPath);
                    project.DM_RefreshInWorkspaceForm();                    
                }
            }
        }

        /// <summary>
        /// Asks about each read-only file until the user answers Yes to All or No to All. After
        /// that, read-only files are cleared or skipped without asking again.
        /// </summary>
        private IVcsFileNames FilterVcsFileNamesForDeletion(IVcsFileNames fileNames)
        {
            // Cleared after a Yes to All or No to All answer, so the last answer is then reused
            // for every later read-only file.
            bool dialogNeeded = true;
            MultipleChoiceResult filterResult = MultipleChoiceResult.NoAll;

            var filteredFileNamesPath = new VcsFileNames();
            int count = fileNames.GetCount();
            for (int i = 0; i < count; i++)
            {
                string file = fileNames.GetItems(i);
                // Paths the workspace recognises as projects are skipped entirely and never queued
                // here.
                if (this.workSpace.DM_GetProjectFromPath(file) != null)
                {
                    continue; //DXPUtils will filter out items owned by other. Keep any remaining projectPath items.
                }

                if (this.fileSystemService.IsFileExists(file) && fileSystemService.IsReadOnly(file))
                {
                    if (dialogNeeded)
                    {
                        filterResult = this.uiService.GetYesAllNoChoiceResult(string.Format(Properties.Resource.DeleteReadOnlyFile, file));
                        dialogNeeded = !(filterResult == MultipleChoiceResult.YesAll || filterResult == MultipleChoiceResult.NoAll);
                    }
                    // Only Yes or Yes to All clears the read-only flag; No, No to All or a dialog
                    // closed without a choice keeps the file.
                    if (filterResult == MultipleChoiceResult.Yes || filterResult == MultipleChoiceResult.YesAll) // Reset attributes
                    {
                        // Only the read-only bit is removed, so the other attributes are kept. For
                        // example, ReadOnly|Archive becomes Archive.
                        FileAttributes attr = this.fileSystemService.GetAttributes(file);
                        this.fileSystemService.SetFileAttributes(file, attr & ~FileAttributes.ReadOnly);
                    }
                    else
                    {
                        continue;
                    }
                }
                // Writable files, and read-only files the user agreed to delete, are queued.
                filteredFileNamesPath.Add(file);
            }

            return filteredFileNamesPath;
        }

        private void CloseDocument(string documentPath)
        {
            // The modified flag is cleared before closing, so pending edits in an open document
            // are dropped rather than kept for a file about to be deleted.
            IServerDocument srvDoc = client.GetDocumentByPath(documentPath);
            if (srvDoc != null)
            {
                srvDoc.SetModified(false);
                client.CloseDocument(srvDoc);
            }
        }                
        
        /// <summary>
        /// GetExtension returns an empty string for a file without an extension, so such files
        /// still pass. Hidden paths and directories are rejected.
        /// </summary>
        private bool FilterNotHidden(string file)
        {
            string ext = Path.GetExtension(file);
            return ext != null &&
                   !ext.Equals(SourceSafeExtension, StringComparison.InvariantCultureIgnoreCase) &&
                   !fileSystemService.IsHiddenPath(file) &&
                   !fileSystemService.IsDirectory(file);
        }

        /// <summary>
        /// Starts from the non-hidden files on disk, optionally only those in the project. It then
        /// adds cache entries that are not already listed, comparing case-insensitively.
        /// </summary>
        private IEnumerable<string> GetFilesToDisplay(string folderPath, bool hideProjectFilesNotInProject, string projectPath)
        {
            if (!fileSystemService.IsDirectoryExists(folderPath))
            {
                return new List<string>();
            }
            
            var filesToDisplay = new List<string>(fileSystemService.GetFiles(folderPath, false)
                                  .Where(FilterNotHidden)
                                  .Where(file => !hideProjectFilesNotInProject || vcsProjectService.IsDocumentInProject(projectPath, file)));

            // Cache keys are URIs, converted back to local file paths for comparison with the disk
            // listing.
            IEnumerable<string> cachedFiles = backgroundService.GetCachedFilesInFolder(folderPath, false).Select(x => new Uri(x.Key).LocalPath);
            foreach (var file in cachedFiles)
            {
                if (hideProjectFilesNotInProject && !vcsProjectService.IsDocumentInProject(projectPath, file))
                {
                    continue;
                }

                if (filesToDisplay.Contains(file, StringComparer.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                TVCSStatus[] statuses = backgroundService.GetCachedStatus(file)?.GetValues();
                // A cached file missing from disk is kept only while checked out. Otherwise its
                // stale cache entry is invalidated and it is not shown.
                if (File.Exists(file) || (statuses != null && statuses.Contains(TVCSStatus.vcsm_CheckedOut)))
                {
                    filesToDisplay.Add(file);
                    continue;
                }

                backgroundService.InvalidateItem(file);
            }

            return filesToDisplay;
        }

        /// <summary>
        /// Renaming goes through the project service's move, so the VCS project handles the rename
        /// rather than a plain file-system call.
        /// </summary>
        public void RenameFile(string oldValue, string newValue)
        {
            this.vcsProjectService.MoveFile(oldValue, newValue);
        }

        /// <summary>
        /// A null model or a blank path does nothing. Otherwise the path is sent as
        /// "FileName=&lt;path&gt;" in the workspace manager's open command.
        /// </summary>
        public void OpenObject(FileModel fileModel)
        {
            if (!string.IsNullOrWhiteSpace(fileModel?.FullName))
            {
                var parameters = string.Format(OpenObjectCommandParameterFormat, fileModel.FullName);
                DXP.Utils.MessageRouterSendCommandToModule(OpenObjectCommand, parameters, null);
            }
        }
    }
}
