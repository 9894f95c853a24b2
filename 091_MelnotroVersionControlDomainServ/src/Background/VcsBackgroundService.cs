/*
 * Keeps per-path version control metadata (status set, revisions, repository location) in a shared
 * cache and fills it on demand from an IVcsProject, either inline or through dataflow blocks that
 * run one request at a time. Getters look up or create the entry with Get and use the NeedUpdate
 * checks to decide whether to ask the provider. They then return what the entry holds, so a
 * background request can return before the entry is filled. Status results pass through SetStatus,
 * which also decides which paths changed. Change notices are queued on the dispatcher captured at
 * construction or, for invalidation, sent directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks.Dataflow;
using System.Windows.Threading;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.Cache;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using Melnotro.VersionControl.Contracts.Models.Cache;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices.Background
{
    public partial class VcsBackgroundService : IVcsBackgroundService
    {
        private readonly IManagedCacheStorage<VcsProjectMetadata> cache;

        private readonly IFileSystemService fileSystemService;

        private readonly IVcsFileNamesFactory fileNamesFactory;

        private readonly IClient client;

        private readonly INotificationService notificationService;

        /// <summary>
        /// Dispatcher.CurrentDispatcher belongs to the thread running the constructor, so notices
        /// queued with BeginInvoke run later on that thread rather than on the caller's. The
        /// service therefore has to be built on the thread meant to send them.
        /// </summary>
        private readonly Dispatcher mainTreadDispatcher;

        //tried to run each of the getstatus and getrevisions asynchronously, but this way they do not execute sequentially, some updates are not reaching UI
        private readonly ActionBlock<Tuple<IVcsProject, string>> getStatusBlock;
        private readonly VcsProjectActionBlock getRevisionsBlock;

        public VcsBackgroundService(IManagedCacheStorage<VcsProjectMetadata> cache, IFileSystemService fileSystemService, IVcsFileNamesFactory fileNamesFactory,
                                        IClient client, INotificationService notificationService)
        {
            this.cache = cache;
            this.fileSystemService = fileSystemService;
            this.fileNamesFactory = fileNamesFactory;
            this.client = client;
            this.notificationService = notificationService;
            this.mainTreadDispatcher = Dispatcher.CurrentDispatcher;

            //ActionBlocks for invocations of long running VC API operations. Actionblocks does not create any additional threads for operations execution
            this.getStatusBlock = new ActionBlock<Tuple<IVcsProject, string>>(tuple => UpdateStatus(tuple.Item1, tuple.Item2), new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 1 });
            // getStatusBlock, with MaxDegreeOfParallelism 1, runs one UpdateStatus at a time in
            // posting order; this block receives the revision requests posted by
            // GetOrUpdateRevisions.
            this.getRevisionsBlock = new VcsProjectActionBlock((p, f) => UpdateRevisions(p, f));
        }

        /// <summary>
        /// Fetches statuses only when NeedUpdateStatus allows. The VcsBackgroundThread handed to
        /// the provider routes each ReportStatus into SetStatus, and the set returned for the
        /// requested path is reported through it too, so StatusChangedFiles holds the paths whose
        /// stored set was new or different.
        /// </summary>
        private void UpdateStatus(IVcsProject vcsProject, string filePath)
        {
            VcsProjectMetadata metadata = Get(filePath);

            if (NeedUpdateStatus(metadata))
            {
                var backgroundThread = new VcsBackgroundThread(SetStatus);
                TVCSStatusSet tvcsStatusSet = vcsProject.GetStatusWithPrefetch(metadata.Key, backgroundThread);
                backgroundThread.ReportStatus(vcsProject, metadata.Key, tvcsStatusSet);

                //сomplement notification
                string files = string.Join("\r\n", backgroundThread.StatusChangedFiles);
                // No notice is sent when every reported set matched the cache; otherwise the
                // changed paths go out as one CRLF-joined string.
                if (!string.IsNullOrEmpty(files))
                {
                    string projectGuid = vcsProject.GetProject()?.DM_ManagedProjectGUID();
                    mainTreadDispatcher.BeginInvoke(new Action(() =>
                    {
                        INotification notification = notificationService.CreateVcsNotification(NotificationType.VCS_NT_FILE_STATUS_CHANGED, files, null, projectGuid);
                        client.BroadcastNotification(notification);
                    }));
                }
            }
        }

        /// <summary>
        /// An unallocated set has never been filled and is fetched. An allocated one is fetched
        /// again only while it contains VCS_STATUS_ADDITIONAL; otherwise it is reused until the
        /// entry is removed.
        /// </summary>
        private bool NeedUpdateStatus(VcsProjectMetadata vcsProjectMetadata)
        {
            if (vcsProjectMetadata.StatusSet.Allocated)
            {
                return vcsProjectMetadata.StatusSet.GetValues().Contains(TVCSStatus.VCS_STATUS_ADDITIONAL);
            }

            return true;
        }

        /// <summary>
        /// Any non-null value, even one with no items, is kept until the entry is removed.
        /// </summary>
        private bool NeedUpdateRevisions(VcsProjectMetadata vcsProjectMetadata)
        {
            return vcsProjectMetadata.Revisions == null;
        }

        /// <summary>
        /// This method is not used actually
        /// It is declared here only to fix error which is raised while VCS Provider is working with API and Explorer panel dataset is trying to load the project (CT-5227)
        /// Project can't be loaded until Provider doesn't finish it's work
        /// Quick fix for the issue - when file is created and added to repository right at this moment it doesn't show "Added" icon until svn update is closed manually
        /// </summary>
        public void DoNotUse_SetRunningProcess_1() { }

        public TVCSStatusSet GetStatus(IVcsProject vcsProject, string filePath)
        {
            if (vcsProject == null)
            {
                return new TVCSStatusSet();
            }

            return GetOrUpdateStatus(vcsProject, filePath, false).StatusSet;
        }

        public TVCSStatusSet BackgroundGetStatus(IVcsProject vcsProject, string filePath)
        {
            if (vcsProject == null)
            {
                return new TVCSStatusSet();
            }

            return GetOrUpdateStatus(vcsProject, filePath, true).StatusSet;
        }

        /// <summary>
        /// Never calls a provider, but Get adds an empty entry for an uncached path, so the result
        /// is then an unallocated set rather than null.
        /// </summary>
        public TVCSStatusSet? GetCachedStatus(string filePath)
        {
            return Get(filePath)?.StatusSet;
        }

        public string GetLocationInRepository(IVcsProject vcsProject, string filePath)
        {
            if (vcsProject == null)
            {
                return null;
            }

            return GetOrUpdateLocation(vcsProject, filePath).Location;
        }

        public IVcsRevisions GetRevisions(IVcsProject vcsProject, string filePath)
        {
            if (vcsProject == null)
            {
                return null;
            }

            return GetOrUpdateRevisions(vcsProject, filePath, false).Revisions;
        }

        public IVcsRevisions BackgroundGetRevisions(IVcsProject vcsProject, string filePath)
        {
            if (vcsProject == null)
            {
                return null;
            }

            return GetOrUpdateRevisions(vcsProject, filePath, true).Revisions;
        }

        /// <summary>
        /// Removes the path, then climbs through parent folders while each removal succeeds,
        /// stopping at the first uncached one or at a null parent. With C:\p\a\f.txt and C:\p\a
        /// cached but C:\p not, those two are returned; an uncached path gives an empty list.
        /// </summary>
        public List<string> InvalidateItem(string path)
        {
            List<string> removedFiles = new List<string>();

            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            while (path != null && cache.Remove(path))
            {
                removedFiles.Add(path);
                path = fileSystemService.GetParentFolder(path);

            }
            
            return removedFiles;
        }

        public void Invalidate(IVcsProject vcsProject, IVcsFileNames fileNames)
        {
            List<string> removedFiles = InvalidateCache(fileNames);
            BroadcastFilesChanged(removedFiles, vcsProject?.GetProject()?.DM_ManagedProjectGUID());
        }

        public void InvalidateSilently(IVcsFileNames fileNames)
        {
            InvalidateCache(fileNames);
        }

        /// <summary>
        /// A path reached twice, such as a parent shared by two files, is reported once, because
        /// its second removal fails.
        /// </summary>
        private List<string> InvalidateCache(IVcsFileNames fileNames)
        {
            var removedFiles = new List<string>();

            int itemCount = fileNames.GetCount();
            for (int i = 0; i < itemCount; i++)
            {
                string path = fileNames.GetItems(i);
                removedFiles.AddRange(InvalidateItem(path));
            }

            return removedFiles;
        }

        /// <summary>
        /// Matching is a case-insensitive prefix test on the key, and a null path becomes an empty
        /// prefix that clears every entry. Notices are sent even when nothing was removed.
        /// </summary>
        public void InvalidateDirectoryTree(string path, string projectGuid = "")
        {
            IReadOnlyCollection<string> removedFiles = cache.RemoveAll(f => f.StartsWith(path ?? string.Empty, StringComparison.OrdinalIgnoreCase));
            BroadcastFilesChanged(removedFiles, projectGuid);
        }

        /// <summary>
        /// Keeps cached paths under folderPath that are not existing directories; the separator
        /// test stops C:\ab from matching C:\a. Without recursive, only direct children pass:
        /// C:\a\b.txt leaves \b.txt, whose directory name is a lone backslash, while C:\a\c\d.txt
        /// leaves \c\d.txt and fails.
        /// </summary>
        public IReadOnlyCollection<VcsProjectMetadata> GetCachedFilesInFolder(string folderPath, bool recursive)
        {
            return cache.GetAll(x => x.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase)
                                     && (x.Length == folderPath.Length
                                         || folderPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                                         || folderPath.EndsWith(Path.AltDirectorySeparatorChar.ToString())
                                         || x[folderPath.Length] == Path.DirectorySeparatorChar
                                         || x[folderPath.Length] == Path.AltDirectorySeparatorChar)
                                     && !fileSystemService.IsDirectoryExists(x)
                                     && (recursive || x.Length > folderPath.Length && Path.GetDirectoryName(x.Substring(folderPath.Length)) == @"\"));
        }

        /// <summary>
        /// Returns the entry read before any update. For background calls on a thread-safe project
        /// the fetch is only posted, so the caller may still see null revisions; otherwise the
        /// provider runs inline.
        /// </summary>
        private VcsProjectMetadata GetOrUpdateRevisions(IVcsProject vcsProject, string filePath, bool background)
        {
            VcsProjectMetadata metadata = Get(filePath);

            if (NeedUpdateRevisions(metadata))
            {
                if (background && vcsProject.IsThreadSafe())
                {
                    getRevisionsBlock.Post(vcsProject, filePath);
                }
                else
                {
                    UpdateRevisions(vcsProject, filePath);
                }
            }

            return metadata;
        }

        private void UpdateRevisions(IVcsProject vcsProject, string filePath)
        {
            IVcsRevisions revisions = vcsProject.GetRevisions(filePath, null);
            SetRevisions(filePath, revisions);

        }

        private VcsProjectMetadata GetOrUpdateLocation(IVcsProject vcsProject, string filePath)
        {
            VcsProjectMetadata metadata = Get(filePath);

            if (metadata.Location == null)
            {
                metadata = UpdateLocation(metadata, vcsProject);
            }

            return metadata;
        }

        /// <summary>
        /// An empty string is stored when the provider has no location, so GetOrUpdateLocation does
        /// not ask again for that path. The entry is saved before the notice is queued.
        /// </summary>
        private VcsProjectMetadata UpdateLocation(VcsProjectMetadata metadata, IVcsProject vcsProject)
        {
            string fileName = metadata.Key;
            metadata.Location = vcsProject.GetLocationInRepository(fileName) ?? string.Empty;

            cache.AddOrUpdate(metadata);

            mainTreadDispatcher.BeginInvoke(new Action(() =>
            {
                INotification notification = notificationService.CreateVcsNotification(NotificationType.VCS_NT_FILE_LOCATION_CHANGED, fileName, "", "");
                client.BroadcastNotification(notification);
            }));

            return metadata;
        }

        /// <summary>
        /// Callback for VcsBackgroundThread. It returns false without writing when an allocated set
        /// equal to the new one is already stored; otherwise, including on a first report, it
        /// stores the set and returns true.
        /// </summary>
        private bool SetStatus(string path, TVCSStatusSet tvcsStatusSet)
        {
            VcsProjectMetadata metadata = Get(path);
            if (metadata.StatusSet.Allocated && tvcsStatusSet.Equals(metadata.StatusSet))
            {
                return false;
            }

            metadata.StatusSet = tvcsStatusSet;
            cache.AddOrUpdate(metadata);
            return true;
        }

        private void BroadcastFilesChanged(IEnumerable<string> fileNames, string projectGuid)
        {
            var affectedFiles = string.Join(Environment.NewLine, fileNames);
            client.BroadcastNotification(notificationService.CreateVcsNotification(NotificationType.VCS_NT_FILE_STATUS_CHANGED, affectedFiles, "", projectGuid));
            client.BroadcastNotification(notificationService.CreateVcsNotification(NotificationType.VCS_NT_FILE_REVISIONS_CHANGED, affectedFiles, "", projectGuid));
            client.BroadcastNotification(notificationService.CreateVcsNotification(NotificationType.VCS_NT_FILE_LOCATION_CHANGED, affectedFiles, "", projectGuid));
        }

        /// <summary>
        /// Get-or-create lookup behind every getter: a missing entry is created with just its key
        /// and stored, so callers never get null and the NeedUpdate checks see unfilled fields.
        /// </summary>
        private VcsProjectMetadata Get(string key)
        {
            VcsProjectMetadata result = cache.Get(key);

            if (result == null)
            {
                result = new VcsProjectMetadata(key);
                cache.AddOrUpdate(result);
            }

            return result;
        }
    }
}
