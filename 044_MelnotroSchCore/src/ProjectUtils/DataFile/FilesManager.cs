/*
 * Routes file-system change notifications from a FilesWatcher to one callback per file extension.
 * The watcher gets ForwardNotification as its observer. Callers register their callbacks, then
 * call EnableFilesWatcher to start receiving events.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public class FilesManager : IDisposable
    {
        private readonly FilesWatcher filesWatcher;

        private readonly Dictionary<string, Action<string, string, WatcherChangeTypes>> fileExtensionToNotifyObserver;

        public FilesManager(string mainDirectory, string filesFilter = "*.*")
        {
            filesWatcher = new FilesWatcher(mainDirectory, filesFilter, ForwardNotification);
            fileExtensionToNotifyObserver = new Dictionary<string, Action<string, string, WatcherChangeTypes>>(StringComparer.OrdinalIgnoreCase);
        }

        public void RegisterObserver(string fileExtension, Action<string, string, WatcherChangeTypes> notifyObserver)
        {
            // Assigning through the indexer replaces any earlier callback for the same extension,
            // so each extension has at most one observer.
            fileExtensionToNotifyObserver[fileExtension] = notifyObserver;
        }

        public void EnableFilesWatcher()
        {
            filesWatcher.Enable();
        }

        public void ForwardNotification(string fullPath, string oldFullPath, WatcherChangeTypes changeType)
        {
            // The extension keeps its dot and is matched case-insensitively, so C:\a\b.SCH reaches
            // an observer registered under ".sch" but not one registered under "sch". Paths whose
            // extension has no observer are dropped.
            string extension = Path.GetExtension(fullPath) ?? string.Empty;
            if (fileExtensionToNotifyObserver.TryGetValue(extension, out var callback))
            {
                callback.Invoke(fullPath, oldFullPath, changeType);
            }
        }

        public void Dispose()
        {
            filesWatcher.Dispose();
        }
    }
}
