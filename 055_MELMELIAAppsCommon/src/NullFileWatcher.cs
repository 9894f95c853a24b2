using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// The file watcher while no project is open: there are no project files, so nothing is watched
    /// and no change is ever reported.
    /// </summary>
    [Lifetime(Lifetime.Singleton)]
    public class NullFileWatcher : IFileWatcher
    {
        public bool NotifyChanges => false;

        public IEnumerable<string> WatchedFiles => Enumerable.Empty<string>();

        public IEnumerable<string> MissingFiles => Enumerable.Empty<string>();

        public IEnumerable<string> PendingFiles => Enumerable.Empty<string>();

        public IReadOnlyDictionary<MelmeliaFile, string> ProjectFileChecksums { get; } = new Dictionary<MelmeliaFile, string>();

        public TimeSpan FileChangePeriod { get; set; }

        public bool WatchersEnabled => false;

        public event EventHandler<FilesChangedEventArgs> FilesChanged
        {
            add { }
            remove { }
        }

        public void RemoveFromPending(IEnumerable<WatchedFileInfo> filesToRemove)
        {
        }

        public void Start(TimeSpan delay = default(TimeSpan))
        {
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }

        public IDisposable Suspend() => new NullDisposable();

        public void AddFile(MelmeliaFile file)
        {
        }

        public void RemoveFile(MelmeliaFile file)
        {
        }

        public void AddProject(IProjectState projectState)
        {
        }

        public void LibraryFilesUpdated(IEnumerable<string> filePathsUpdated)
        {
        }

        public void Dispose()
        {
        }
    }
}
