/*
 * Keeps the downloaded files of vault item revisions in local folders under the base path plus
 * VaultsFileCache, one folder per server and revision, named by the MD5 hex of the two GUIDs
 * joined. A path request first finds which folders are missing or empty. It then asks the
 * VaultClient for download URLs for just those and starts one download task per URL. Each download
 * writes a zip into a fresh random folder under tmp, extracts it there, and moves the whole folder
 * into place under a lock, so a revision folder is filled only once extraction is complete. When a
 * scheduler is given, awaits continue on it; otherwise they run without context capture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Tasks;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Cryptography;
using Ionic.Zip;

namespace Melnotro.Edp.Search.Common.AFS
{
    public class RevisionFileCachingService : IRevisionCachingService
    {
        private readonly string basePath;
        private readonly string tempBasePath;
        /// <summary>
        /// Serializes the folder checks and the final move, so a download that finds the folder
        /// already filled by another task returns instead of moving its copy.
        /// </summary>
        private readonly object downloadFileLock = new object();

        public RevisionFileCachingService(string basePath)
        {
            this.basePath = Path.Combine(basePath, "VaultsFileCache");
            // Temp folders sit under the same cache root as the revision folders, so the final
            // Directory.Move stays inside one directory tree.
            tempBasePath = Path.Combine(this.basePath, AfsTmpFolderName);
        }

        private const string AfsTmpFolderName = "tmp";

        public async Task<string> GetRevisionFolderPathAsync(VaultClient vaultClient, string revisionId, TaskScheduler scheduler = null, bool highPriority = false)
        {
            var pathsTask = GetFilePathsForItemRevisions(vaultClient, new[] { revisionId }, scheduler, highPriority);
            // With a scheduler the continuation runs on it through ConfigureScheduler; without
            // one, ConfigureAwait(false) drops the captured context.
            var path = scheduler == null ? await pathsTask.ConfigureAwait(false) :  await pathsTask.ConfigureScheduler(scheduler);
            // One GUID goes in, so the sequence holds exactly one path; any download error has
            // already been thrown by the await.
            return path.First();
        }

        public Task<IEnumerable<string>> GetRevisionsFolderPathAsync(VaultClient vaultClient, IEnumerable<string> revisionIds, 
                         TaskScheduler scheduler = null, bool highPriority = false)
        {
            // Returns the inner task without awaiting it; paths come back in the order of
            // revisionIds, including revisions that were already cached.
            return GetFilePathsForItemRevisions(vaultClient, revisionIds, scheduler, highPriority);
        }

        public bool IsRevisionCacheExists(string serverGuid, string revisionGuid)
        {
            // Null or empty GUIDs report no cache rather than building a path from them.
            if (string.IsNullOrEmpty(serverGuid) || string.IsNullOrEmpty(revisionGuid))
                return false;
            return Directory.Exists(ItemRevisionBasePath(serverGuid, revisionGuid)); // Cache folder is not empty directory (we use random ), so we need just to check for existence
        }

        private async Task<IEnumerable<string>> GetFilePathsForItemRevisions(VaultClient vaultClient, IEnumerable<string> revisionGuids , 
                                                       TaskScheduler scheduler,  bool highPriority = false)
        {
            // Pairs each GUID with its cache folder, e.g. server "S" and revision "R" give
            // basePath joined with the MD5 hex of "SR"; ToList fixes the order used for the
            // returned paths.
            var revisionFolders = revisionGuids.Select(revisionGuid => Tuple.Create(revisionGuid, ItemRevisionBasePath(vaultClient.Guid, revisionGuid))).ToList();
            // A folder that exists but is empty counts as missing and is downloaded again.
            var missedRevisions = revisionFolders.Where(t => !FileUtils.IsNonEmptyDirectoryExists(t.Item2)).ToList();

            if (missedRevisions.Any()) // we need to download them, In this case at list one should be missed
            {
                // Only the first missing GUID appears in the error, and it is thrown before any
                // URL request.
                CheckOfflineMode(vaultClient, missedRevisions[0].Item1);
                // One call fetches the URLs for all missing revisions; the loop pairs urls[i] with
                // folderNames[i], so it relies on the URLs coming back in request order.
                var urls = vaultClient.GetItemRevisionDownloadUrls(missedRevisions.Select(r => r.Item1).ToList(), null);
                var folderNames = missedRevisions.Select(r => r.Item2).ToList();
                var tasks = new List<Task>();
                for (int i = 0; i < urls.Count; ++i)
                    tasks.Add(CreateDownloadFileTask(urls[i], folderNames[i], scheduler, highPriority));

                // The downloads run concurrently; WhenAll completes after all of them, and
                // awaiting it rethrows the first failure.
                var whenAll = Task.WhenAll(tasks);
                if (scheduler != null)
                    await whenAll.ConfigureScheduler(scheduler);
                else
                    await whenAll.ConfigureAwait(false);
            }
            // Download failures in DownloadFileToCache surface through the await above, so paths
            // come back only when every download succeeded.
            return revisionFolders.Select(r => r.Item2);
        }

        private Task CreateDownloadFileTask(string url, string path, TaskScheduler scheduler,  bool highPriority)
        {
            // StartNew on an async lambda yields Task<Task>; TaskScheduler.Current is used when no
            // scheduler is given.
            var task = Task.Factory.StartNew(() => DownloadFileToCache(url, path, scheduler), CancellationToken.None,
                                             TaskCreationOptions.None, scheduler ?? TaskScheduler.Current);
            // Prioritizing only happens when the scheduler is a CustomTaskScheduler; otherwise
            // highPriority has no effect.
            if (highPriority)
                (scheduler as CustomTaskScheduler)?.Prioritize(task);
            // Unwrap gives a task that ends when the download itself ends, not when the lambda
            // first yields.
            return task.Unwrap();
        }

        private async Task DownloadFileToCache(string url, string path, TaskScheduler scheduler)
        {
            // Early exit when another task has already filled the folder, before any temp folder
            // or network work.
            lock (downloadFileLock)
            {
                if (FileUtils.IsNonEmptyDirectoryExists(path))
                    return;
            }

            // Each download gets its own newly created temp folder, so parallel downloads do not
            // write into the same place.
            var tempPath = FileUtils.CreateRandomDirectory(tempBasePath);
            try
            {
                var zipFile = Path.Combine(tempPath, "revision.zip");
                // Download or unzip errors are passed on to the caller, so the folder stays
                // missing. The finally block still removes the temp folder.
                var task =  WebUtils.DownloadAsync(url, zipFile, scheduler);
                if (scheduler != null)
                    await task.ConfigureScheduler(scheduler);
                else
                    await task.ConfigureAwait(false);

               var fileInfo = new FileInfo(zipFile);
                // The archive is extracted beside itself in the temp folder, then deleted so that
                // only the revision's files get moved.
                using (var zip = ZipFile.Read(zipFile))
                    zip.ExtractAll(tempPath);
                File.Delete(zipFile);

                lock (downloadFileLock)
                {
                    // Checked again under the lock: if another download finished first, this copy
                    // is dropped and the finally block deletes it.
                    if (FileUtils.IsNonEmptyDirectoryExists(path))
                        return;

                    // An existing but empty folder is removed first, because Directory.Move fails
                    // when the destination already exists.
                    if (Directory.Exists(path))
                        Directory.Delete(path);
                    // After the move, tempPath no longer exists, so the finally block has nothing
                    // to delete.
                    Directory.Move(tempPath, path);
                }
            }
            finally
            {
                // Runs on success, early return and failure alike; the recursive delete clears a
                // partial zip or extracted files.
                if (Directory.Exists(tempPath))
                    Directory.Delete(tempPath, true);
            }
        }

     

        /// <summary>
        /// Returns two uppercase hex digits per hash byte, so the 16-byte MD5 gives a 32-character
        /// folder name.
        /// </summary>
        private string CreateMd5(string input)
        {
            // Use md5 hash.
            byte[] hash = NativeMd5.GetHash(Encoding.ASCII.GetBytes(input));

            // Convert it to a string.
            StringBuilder sb = new StringBuilder();
            foreach (byte t in hash)
                sb.Append(t.ToString("X2"));

            return sb.ToString();
        }

        // We don't wont to store file title inside path, because it may by huge ( Japan component name Defect #285029). Huge strings inside file path priduces Vault control hanging
        private string ItemRevisionBasePath(string serverGuid, string revisionGuid)
        {
            // Server and revision GUIDs are joined before hashing, so the same revision on two
            // servers gets two folders.
            return Path.Combine(basePath, CreateMd5(serverGuid + revisionGuid));
        }
        
        private void CheckOfflineMode(VaultClient client, string revisionGuid)
        {
            // Throws before any download when SessionID is null, empty or "-1", so callers get
            // this exception in place of paths.
            if (string.IsNullOrEmpty(client.SessionID) || client.SessionID == "-1")
                throw new Exception("Files for Revision '" + revisionGuid + "' not found in cache");
        }

           
    }
}
