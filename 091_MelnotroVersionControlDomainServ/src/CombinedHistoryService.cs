/*
 * Builds and keeps one ordered list of history entries for a document: the open editor copy, the
 * last saved file, local backup copies and version-control revisions. The caller owns the list,
 * and this code changes it in place. FillHistory builds the list from scratch when it is empty;
 * otherwise it only refreshes timestamps and merges in new local backups. Compare, OpenVersion and
 * LocalRevert turn an entry into a file on disk through GetFilePath, which may first copy files
 * into a temporary History folder. Labelling and deleting are passed to the local history service
 * and expect entries that wrap LocalHistoryItem.
 */
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.DomainServices.Properties;
using RT_ClientServerInterface;
using RT_VcsInterfaces;
using rt_basic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melnotro.VersionControl.DomainServices
{
    /// <summary>
    /// Holds no list state of its own; every method works on the list or entry the caller passes
    /// in, plus the injected services.
    /// </summary>
    public class CombinedHistoryService : ICombinedHistoryService
    {
        private readonly IClient client;
        private readonly IDXPWorkSpace workSpace;
        private readonly IUIService uiService;
        private readonly ILocalHistoryService localHistoryService;
        private readonly IRevisionsHistoryService revisionsHistoryService;
        private readonly IFileSystemService fileSystemService;
        private readonly IVcsProjectCommandHandler vcsProjectCommandHandler;
        private readonly IVcsDocumentCommandHandler documentCommandHandler;
        private readonly ILocalHistoryManager localHistoryManager;
        private readonly IHistoryComparerService historyComparerService;
        private readonly IVcsProjectService vcsProjectService;

        public CombinedHistoryService(IClient client, 
            IDXPWorkSpace workSpace,
            IUIService uiService,
            ILocalHistoryService localHistoryService, 
            IRevisionsHistoryService revisionsHistoryService, 
            IFileSystemService fileSystemService, 
            IVcsProjectCommandHandler vcsProjectCommandHandler,
            IVcsDocumentCommandHandler documentCommandHandler,
            IHistoryComparerService historyComparerService,
            IVcsProjectService vcsProjectService)
        {
            this.client = client;
            this.workSpace = workSpace;
            this.uiService = uiService;
            // The local history manager comes from the workspace once, at construction, rather
            // than being injected like the other collaborators.
            this.localHistoryManager = workSpace.DM_LocalHistoryManager();
            this.localHistoryService = localHistoryService;
            this.revisionsHistoryService = revisionsHistoryService;
            this.fileSystemService = fileSystemService;
            this.vcsProjectCommandHandler = vcsProjectCommandHandler;
            this.documentCommandHandler = documentCommandHandler;
            this.historyComparerService = historyComparerService;
            this.vcsProjectService = vcsProjectService;
        }

        /// <summary>
        /// An empty list means the first fill, which queries version control. A non-empty list gets
        /// a cheap refresh that keeps the existing revision entries. For example, a list already
        /// holding 6 entries goes to UpdateLocalModifications and never asks for revisions again.
        /// </summary>
        public void FillHistory(string fileName, IList<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, bool showAutobackups)
        {
            if (historyItems.Count == 0)
            {
                Populate(fileName, historyItems, showAutobackups);
            }
            else
            {
                UpdateLocalModifications(fileName, historyItems, showAutobackups);
            }
        }

        /// <summary>
        /// Always rebuilds: Populate clears the list and fetches revisions again, whatever the list
        /// held before.
        /// </summary>
        public void PopulateRevisions(string fileName, IList<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, bool showAutobackups)
        {
            Populate(fileName, historyItems, showAutobackups);
        }

        public void Compare(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> historyItem1, ICombinedHistoryItemWrapper<HistoryItemBase> historyItem2, bool usePCBCopperDifference)
        {
            // Resolving each side may copy a file into the temporary History folder or fetch a
            // revision file, so both copies are made before the comparison runs.
            var source = GetFilePath(fileName, historyItem1);
            var target = GetFilePath(fileName, historyItem2);

            // If either entry cannot be resolved to a path, nothing is compared and no message is
            // given.
            if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(target))
            {
                historyComparerService.CompareDocument(fileName, source, target, false, false, usePCBCopperDifference);
            }
        }

        public bool TryLabelVersion(ICombinedHistoryItemWrapper<HistoryItemBase> combinedHistoryItemWrapper)
        {
            // An entry that does not wrap a LocalHistoryItem reaches the service as null through
            // the as cast.
            return localHistoryService.TryLabelVersion(combinedHistoryItemWrapper.HistoryItem as LocalHistoryItem);
        }

        public void LocalRevert(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> combinedHistoryItemWrapper)
        {
            // A positive index means the entry is a local backup that the local history service
            // can revert itself. It gets a fresh item carrying that index, the entry's version
            // text and its comment as the label.
            var version = localHistoryService.GetFileIndex(combinedHistoryItemWrapper.HistoryItem.Identifier);
            if (version > 0)
            {
                var historyItem = new LocalHistoryItem { Index = version, Version = combinedHistoryItemWrapper.Version, Label = combinedHistoryItemWrapper.Comment };
                localHistoryService.LocalRevert(historyItem);
            }
            else
            {
                // Entries with no positive backup index (open document, saved file, revisions) are
                // restored by copying their resolved file over the document.
                LocalRevertToRevison(fileName, combinedHistoryItemWrapper);
            }
        }

        private void LocalRevertToRevison(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> combinedHistoryItemWrapper)
        {
            // The path is resolved before the document check, so a HistoryFile or revision copy
            // may already exist in the temporary folder even when the method returns early.
            var historyItemName = GetFilePath(fileName, combinedHistoryItemWrapper);
            var document = client.GetDocumentByPath(fileName);
            if (document == null)
            {
                return;
            }

            // Unsaved editor changes need the user's confirmation; declining stops before any file
            // on disk is touched.
            if (document.GetModified())
            {
                if (!uiService.GetUserConfirmation(Resource.LostChangesConfirmation))
                {
                    return;
                }

                // The modified flag is cleared only when the save succeeds; the revert goes on
                // either way.
                if (document.DoSafeFileSave("Binary"))
                {
                    document.SetModified(false);
                }
            }

            // Overwrites the document file with the chosen version.
            fileSystemService.CopyFile(historyItemName, fileName, true);
            if ((fileSystemService.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Sets the attributes to Normal, which replaces the whole attribute set, not just
                // the read-only bit.
                fileSystemService.SetAttributes(fileName, FileAttributes.Normal);
            }

            // Stamping the current time makes the restored file the newest save on disk.
            fileSystemService.SetFileLastWriteTime(fileName, DateTime.Now);

            // remove copied file from history, version is latest
            if (combinedHistoryItemWrapper.HistoryType != HistoryType.OpenDocument)
            {
                // For an OpenDocument entry the resolved path is the document itself, so deleting
                // it would remove the file just restored.
                fileSystemService.DeleteFile(historyItemName);
            }

            // Closing and reopening makes the editor load the restored content from disk. The
            // document kind is worked out again from the path.
            client.CloseDocument(document);
            document = client.OpenDocument(client.GetDocumentKindFromDocumentPath(fileName), fileName);
            client.ShowDocument(document);
        }

        public void OpenVersion(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> combinedHistoryItemWrapper)
        {
            var path = GetFilePath(fileName, combinedHistoryItemWrapper);
            if (!string.IsNullOrEmpty(path))
            {
                // Asks the workspace manager module to open the resolved file; an empty path sends
                // nothing.
                DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject", "FileName=" + path, null);
            }
        }

        public void DeleteVersion(ICollection<ICombinedHistoryItemWrapper<HistoryItemBase>> selectedHistoryItems)
        {
            // Every selected entry must wrap a LocalHistoryItem; Cast throws InvalidCastException
            // on any other item type.
            localHistoryService.DeleteVersion(selectedHistoryItems.Select(x => x.HistoryItem).Cast<LocalHistoryItem>().ToList());
        }

        private void Populate(string fileName, IList<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, bool showAutobackups)
        {
            // Cleared first, so when there is no VCS project or no revisions the list stays empty,
            // and the next FillHistory tries a full build again.
            historyItems.Clear();
          
            var vcsProject = vcsProjectService.GetCurrentVcsProject();
            if (vcsProject != null)
            {
                // Revisions are fetched before any local entries are added; a null result leaves
                // no entries at all, not even local ones.
                var vcsRevisions = documentCommandHandler.BackgroundGetRevisions(vcsProject, fileName);
                if (vcsRevisions == null)
                {
                    return;
                }

                // The build order sets the display order: open document, saved file, local
                // backups, then revisions. For example, an open document, a saved file, 2 backups
                // and 3 revisions give 7 entries in that order.
                this.AddOpenDocument(fileName, historyItems);
                if (fileSystemService.IsFileExists(fileName))
                {
                    this.AddHistoryFile(historyItems, fileName);
                }

                this.MergeLocalHistory(fileName, historyItems, showAutobackups);
                
                AddRevisions(vcsRevisions, historyItems);
            }
        }

        private void UpdateLocalModifications(string fileName, IList<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, bool showAutobackups)
        {
            // Only the timestamps of the existing open-document and saved-file entries are
            // refreshed; their version and event texts stay as they were first built.
            var openDocument = historyItems.FirstOrDefault(c => c.HistoryType == HistoryType.OpenDocument);
            if (openDocument != null)
            {
                var serverDocument = client.GetDocumentByPath(fileName);
                if (serverDocument != null)
                {
                    // GetFileModifiedDate returns an OLE Automation date, which FromOADate turns
                    // into a DateTime.
                    openDocument.HistoryItem.Time = DateTime.FromOADate(serverDocument.GetFileModifiedDate());
                }
            }

            var historyFile = historyItems.FirstOrDefault(c => c.HistoryType == HistoryType.HistoryFile);
            if (historyFile != null)
            {
                historyFile.HistoryItem.Time = fileSystemService.GetLastModifiedDate(fileName);
            }

            MergeLocalHistory(fileName, historyItems, showAutobackups);
        }

        private void AddRevisions(IVcsRevisions revisions, ICollection<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems)
        {
            // Entries are appended in the index order 0 to count − 1 that the revisions collection
            // gives.
            for (int j = 0; j < revisions.GetCount(); j++)
            {
                AddRevision(historyItems, revisions.GetItems(j));
            }
        }

        private void MergeLocalHistory(string fileName, IList<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, bool showAutobackups)
        {
            // A file with no local history gives null, and nothing is merged.
            var historyManager = localHistoryManager.GetHistory(fileName);
            if(historyManager != null)
            {
                var backupCount = historyManager.GetBackupCount();
                for (var i = 0; i < backupCount; i++)
                {
                    var backupFileName = historyManager.GetBackup(i);
                    // Autobackups are skipped unless the caller asks to show them.
                    if (showAutobackups || !localHistoryService.IsAutobackupLabel(backupFileName))
                    {
                        // A backup that is already listed is matched by its file name as
                        // Identifier and updated in place rather than added twice.
                        var changeHistoryItem = historyItems.FirstOrDefault(c => c.HistoryType == HistoryType.LocalHistory && c.HistoryItem.Identifier == backupFileName);
                        if (changeHistoryItem != null)
                        {
                            var info = localHistoryService.GetLocalHistoryInfo(backupFileName);
                            var localHistoryItem = changeHistoryItem.HistoryItem as LocalHistoryItem;
                            if (info != null && localHistoryItem != null)
                            {
                                // Builds the version label text, a space, then the number; for
                                // info.Version 3 this gives "<label> 3".
                                localHistoryItem.Version = string.Format("{0} {1}", Resource.Label_Version, info.Version);
                                localHistoryItem.Label = info.Label;
                            }

                            localHistoryItem.Time = fileSystemService.GetLastModifiedDate(backupFileName);
                        }
                        else
                        {
                            // A new backup goes in just before the first existing local-history
                            // entry. During Populate, backups B0, B1, B2 from the manager
                            // therefore end up listed as B2, B1, B0, after the saved file and
                            // before the revisions.
                            var changeHistoryFile = historyItems.FirstOrDefault(c => c.HistoryType == HistoryType.LocalHistory);
                            var insertIndex = historyItems.IndexOf(changeHistoryFile);
                            // When no local-history entry exists yet, the index is −1 and the
                            // backup is appended. In a refresh, that puts it after the revision
                            // entries.
                            AddBackupFile(backupFileName, historyItems, insertIndex);
                        }
                    }
                }
            }
        }

        private void AddRevision(ICollection<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, IVcsRevisionInfo vcsRevisionInfo)
        {
            // The raw revision is stored as Identifier and used later to fetch the revision file;
            // the Revision field only adds the display label in front.
            historyItems.Add(new CombinedRevisionsHistoryItemWrapper(
                new RevisionsHistoryItem
                {
                    Event = Resource.EventCommitToVCS,
                    Revision = Resource.Label_Revision + " " + vcsRevisionInfo.GetRevision(),
                    Author = vcsRevisionInfo.GetUserName(),
                    Comment = vcsRevisionInfo.GetComment(),
                    Time = DateTime.FromOADate(vcsRevisionInfo.GetDateTime()),
                    Identifier = vcsRevisionInfo.GetRevision(),
                    IsCheckOut = vcsRevisionInfo.GetCheckedOut()
                }, HistoryType.VCSCommit));
        }

        private void AddHistoryFile(ICollection<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, string currentFileName)
        {
            // The saved-file entry is identified by the document's own path, so resolving it later
            // means copying that path.
            var historyItem = new LocalHistoryItem
            {
                Event = Resource.EventSaveToFile,
                Version = Resource.LatestSavedVersionString,
                Time = fileSystemService.GetLastModifiedDate(currentFileName),
                Identifier = currentFileName
            };

            historyItems.Add(new CombinedLocalHistoryItemWrapper(historyItem, HistoryType.HistoryFile));
        }

        private void AddBackupFile(string backupFileName, IList<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, int insertIndex)
        {
            var historyItem = new LocalHistoryItem
            {
                Event = Resource.EventSaveToHistory,
                Time = fileSystemService.GetLastModifiedDate(backupFileName),
                FileName = backupFileName,
                Identifier = backupFileName
            };
            // The local history service fills in more details on the new item before it is
            // wrapped.
            localHistoryService.UpdateLocalHistoryItem(historyItem);

            var combinedLocalHistoryItemWrapper = new CombinedLocalHistoryItemWrapper(historyItem, HistoryType.LocalHistory);
            if (insertIndex != -1)
            {
                historyItems.Insert(insertIndex, combinedLocalHistoryItemWrapper);
            }
            else
            {
                historyItems.Add(combinedLocalHistoryItemWrapper);
            }
        }

        private void AddOpenDocument(string fileName, ICollection<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems)
        {
            // A document that is not open in the client gets no entry. Whether the open copy is
            // modified chooses between the modified and unchanged texts.
            var version = string.Empty;
            var eventName = string.Empty;
            var serverDocument = client.GetDocumentByPath(fileName);
            if (serverDocument == null)
            {
                return;
            }

            if (serverDocument.GetModified())
            {
                version = Resource.ModifiedOpenDocumentString;
                eventName = Resource.EventModifyDocument;
            }
            else
            {
                version = Resource.UnchangedOpenDocumentString;
                eventName = Resource.EventOpenDocument;
            }

            var historyItem = new LocalHistoryItem
            {
                Event = eventName,
                Version = version,
                Time = DateTime.FromOADate(serverDocument.GetFileModifiedDate())
            };
            historyItems.Add(new CombinedLocalHistoryItemWrapper(historyItem, HistoryType.OpenDocument));
        }

        /// <summary>
        /// Resolves the VCS project by project path and falls back to the focused project. It
        /// returns null when neither exists or when the project's VCS object is not an IVcsProject.
        /// </summary>
        private IVcsProject GetCurrentVcsProject(String currentProjectFullPath)
        {
            var focusedDXPProject = workSpace.DM_GetProjectFromPath(currentProjectFullPath);
            return focusedDXPProject != null 
                ? focusedDXPProject.DM_GetVCSProject() as IVcsProject 
                : workSpace.DM_FocusedProject()?.DM_GetVCSProject() as IVcsProject;
        }

        private string GetFilePath(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> historyItem)
        {
            // Maps each entry kind to a readable file path; the HistoryFile and LocalHistory cases
            // write copies into the temporary History folder.
            switch (historyItem.HistoryType)
            {
                case HistoryType.OpenDocument:
                    return fileName;
                case HistoryType.LocalHistory:
                    return GetHistoryFile(fileName, historyItem.HistoryItem.Identifier);
                case HistoryType.HistoryFile:
                    // The saved file is copied under a fixed prefix, overwriting any earlier copy;
                    // for example, design.doc becomes "[Saved File] design.doc" in the History
                    // folder.
                    var historyFile = Path.Combine(fileSystemService.GetTemporaryFolder("History"), "[Saved File] " + Path.GetFileName(fileName));
                    fileSystemService.CopyFile(fileName, historyFile, true);
                    return historyFile;
                case HistoryType.VCSCommit:
                {
                    return historyComparerService.GetRevisionFileName(vcsProjectService.GetCurrentVcsProject(), historyItem.HistoryItem.Identifier, fileName);
                }
            }

            // Any other history type resolves to an empty string, which callers treat as "nothing
            // to open or compare".
            return string.Empty;
        }

        private string GetHistoryFile(string currentFileName, string fileName)
        {
            var info = localHistoryService.GetLocalHistoryInfo(fileName);
            // The temporary copy takes the backup's own file name inside the History folder.
            var tempFileName = Path.Combine(fileSystemService.GetTemporaryFolder("History"), fileSystemService.GetFileName(fileName));
            if (info != null)
            {
                var extension = fileSystemService.GetExtension(tempFileName);
                // A .zip extension, in any letter case, is removed so the copy gets the document's
                // real name; for example, "design.doc.zip" becomes "design.doc".
                if (extension.Equals(".Zip", StringComparison.OrdinalIgnoreCase))
                {
                    tempFileName = tempFileName.Replace(extension, string.Empty);
                }

                // The manager writes the version recorded in the backup's info to the temporary
                // path; if the copy fails, the result is an empty path.
                if (localHistoryManager.CopyVersion(currentFileName, info?.Version ?? 0, tempFileName))
                {
                    return tempFileName;
                }
                  
                return string.Empty;
            }
            // A backup with no local history info cannot be resolved to a file.
            return string.Empty;
        }
    }
}
