/*
 * Wraps a FileSystemWatcher over a directory tree and forwards change, delete and rename events to
 * a single callback as (full path, old path, change type). No watcher is created when the
 * directory is missing, and events flow only after Enable is called.
 */
using System;
using System.IO;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public class FilesWatcher : IDisposable
    {
        private readonly FileSystemWatcher mainDirectoryWatcher;

        private readonly Action<string, string, WatcherChangeTypes> notifyObserver;

        public FilesWatcher(string mainDirectory, string filesFilter, Action<string, string, WatcherChangeTypes> notifyObserver)
        {
            this.notifyObserver = notifyObserver;
            mainDirectoryWatcher = CreateMainDirectoryWatcher(mainDirectory, filesFilter);
        }

        public void Enable()
        {
            // The watcher is null when the directory did not exist at construction, so Enable and
            // Dispose then do nothing.
            if (mainDirectoryWatcher != null)
            {
                mainDirectoryWatcher.EnableRaisingEvents = true;
            }
        }

        public void Dispose()
        {
            if (mainDirectoryWatcher != null)
            {
                // Raising is switched off before disposal so no new callbacks start during
                // teardown.
                mainDirectoryWatcher.EnableRaisingEvents = false;
                mainDirectoryWatcher.Dispose();
            }
        }

        private FileSystemWatcher CreateMainDirectoryWatcher(string mainDirectory, string filesFilter)
        {
            if (!Directory.Exists(mainDirectory))
            {
                return null;
            }

            // LastWrite and file name changes are reported, across all subdirectories.
            var watcher = new FileSystemWatcher(mainDirectory, filesFilter)
                          {
                              IncludeSubdirectories = true,
                              NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName
                          };
            watcher.Changed += OnChanged;
            // Deletions share the change handler, so observers tell them apart only by the change
            // type. Created events are not subscribed.
            watcher.Deleted += OnChanged;
            watcher.Renamed += OnRenamed;

            return watcher;
        }

        private void OnChanged(object source, FileSystemEventArgs args)
        {
            // Events other than renames pass an empty string as the old path.
            notifyObserver.Invoke(args.FullPath, string.Empty, args.ChangeType);
        }

        private void OnRenamed(object source, RenamedEventArgs args)
        {
            notifyObserver.Invoke(args.FullPath, args.OldFullPath, args.ChangeType);
        }
    }
}
