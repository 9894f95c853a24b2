using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MELMELIA.IO;
using Timer = System.Threading.Timer;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Watches the open project's files for changes made outside the application. A change counts
    /// only when the file's checksum differs from the one recorded; changes are collected for
    /// <see cref="FileChangePeriod"/> and then reported together by <see cref="FilesChanged"/>.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    public class FileWatcher : IFileWatcher
    {
        private readonly object m_lock = new object();
        private readonly Dictionary<string, MelmeliaFile> m_files = new Dictionary<string, MelmeliaFile>(PathUtils.PathComparer);
        private readonly Dictionary<MelmeliaFile, string> m_checksums = new Dictionary<MelmeliaFile, string>();
        private readonly Dictionary<string, FileSystemWatcher> m_watchers = new Dictionary<string, FileSystemWatcher>(PathUtils.PathComparer);
        private readonly HashSet<WatchedFileInfo> m_pending = new HashSet<WatchedFileInfo>();
        private readonly Timer m_notifyTimer;
        private Timer m_startTimer;
        private int m_suspendCount;
        private bool m_disposed;

        public FileWatcher()
        {
            m_notifyTimer = new Timer(_ => RaiseFilesChanged(), null, Timeout.Infinite, Timeout.Infinite);
        }

        public event EventHandler<FilesChangedEventArgs> FilesChanged;

        public TimeSpan FileChangePeriod { get; set; } = TimeSpan.FromMilliseconds(500);

        public bool WatchersEnabled { get; private set; }

        public bool NotifyChanges => WatchersEnabled && m_suspendCount == 0;

        public IEnumerable<string> WatchedFiles
        {
            get { lock (m_lock) return m_files.Keys.ToList(); }
        }

        public IEnumerable<string> MissingFiles => WatchedFiles.Where(f => !File.Exists(f)).ToList();

        public IEnumerable<string> PendingFiles
        {
            get { lock (m_lock) return m_pending.Select(p => p.Path).ToList(); }
        }

        public IReadOnlyDictionary<MelmeliaFile, string> ProjectFileChecksums
        {
            get { lock (m_lock) return new Dictionary<MelmeliaFile, string>(m_checksums); }
        }

        public void AddProject(IProjectState projectState)
        {
            if (!string.IsNullOrEmpty(projectState.ProjectPath))
                AddFile(new MelmeliaFile(projectState.ProjectPath, MelmeliaFileType.Project, projectState.ProjectIo));
            if (!string.IsNullOrEmpty(projectState.PreamblePath))
                AddFile(new MelmeliaFile(projectState.PreamblePath, MelmeliaFileType.Circuit, projectState.ProjectIo));
        }

        public void AddFile(MelmeliaFile file)
        {
            string path = file.GetAbsolutePath();
            lock (m_lock)
            {
                if (m_files.ContainsKey(path))
                    return;
                m_files[path] = file;
                m_checksums[file] = GetChecksum(path);
                if (WatchersEnabled)
                    EnsureWatcher(path);
            }
        }

        public void RemoveFile(MelmeliaFile file)
        {
            string path = file.GetAbsolutePath();
            lock (m_lock)
            {
                if (m_files.TryGetValue(path, out MelmeliaFile watched))
                {
                    m_files.Remove(path);
                    m_checksums.Remove(watched);
                    m_pending.RemoveWhere(p => p.Path.PathsEqual(path));
                }
                RemoveUnusedWatchers();
            }
        }

        public void RemoveFromPending(IEnumerable<WatchedFileInfo> filesToRemove)
        {
            lock (m_lock)
            {
                foreach (WatchedFileInfo info in filesToRemove)
                    m_pending.Remove(info);
            }
        }

        /// <summary>The application wrote these files itself: their new contents are not outside changes.</summary>
        public void LibraryFilesUpdated(IEnumerable<string> filePathsUpdated)
        {
            lock (m_lock)
            {
                foreach (string path in filePathsUpdated)
                {
                    if (m_files.TryGetValue(path, out MelmeliaFile file))
                    {
                        m_checksums[file] = GetChecksum(path);
                        m_pending.RemoveWhere(p => p.Path.PathsEqual(path));
                    }
                }
            }
        }

        public void Start(TimeSpan delay = default(TimeSpan))
        {
            if (delay <= TimeSpan.Zero)
            {
                EnableWatchers();
                return;
            }
            m_startTimer?.Dispose();
            m_startTimer = new Timer(_ => EnableWatchers(), null, delay, Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            lock (m_lock)
            {
                m_startTimer?.Dispose();
                m_startTimer = null;
                WatchersEnabled = false;
                foreach (FileSystemWatcher watcher in m_watchers.Values)
                    watcher.EnableRaisingEvents = false;
            }
        }

        public void Clear()
        {
            lock (m_lock)
            {
                m_files.Clear();
                m_checksums.Clear();
                m_pending.Clear();
                RemoveUnusedWatchers();
            }
        }

        /// <summary>
        /// Changes made while suspended (the application's own saves) are not reported: when the
        /// last suspension ends the checksums are taken again.
        /// </summary>
        public IDisposable Suspend()
        {
            Interlocked.Increment(ref m_suspendCount);
            return new Suspension(this);
        }

        public void Dispose()
        {
            if (m_disposed)
                return;
            m_disposed = true;
            Stop();
            m_notifyTimer.Dispose();
            lock (m_lock)
            {
                foreach (FileSystemWatcher watcher in m_watchers.Values)
                    watcher.Dispose();
                m_watchers.Clear();
            }
        }

        private void EndSuspension()
        {
            if (Interlocked.Decrement(ref m_suspendCount) != 0)
                return;
            lock (m_lock)
            {
                foreach (KeyValuePair<string, MelmeliaFile> entry in m_files)
                    m_checksums[entry.Value] = GetChecksum(entry.Key);
                m_pending.Clear();
            }
        }

        private void EnableWatchers()
        {
            lock (m_lock)
            {
                if (m_disposed)
                    return;
                WatchersEnabled = true;
                foreach (string path in m_files.Keys)
                    EnsureWatcher(path);
                foreach (FileSystemWatcher watcher in m_watchers.Values)
                    watcher.EnableRaisingEvents = true;
            }
        }

        private void EnsureWatcher(string path)
        {
            string dir = Path.GetDirectoryName(path);
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir) || m_watchers.ContainsKey(dir))
                return;
            var watcher = new FileSystemWatcher(dir)
            {
                NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size
            };
            watcher.Changed += OnFileEvent;
            watcher.Created += OnFileEvent;
            watcher.Deleted += OnFileEvent;
            watcher.Renamed += (s, e) => { OnChanged(e.OldFullPath); OnChanged(e.FullPath); };
            watcher.EnableRaisingEvents = WatchersEnabled;
            m_watchers[dir] = watcher;
        }

        private void RemoveUnusedWatchers()
        {
            var usedDirs = new HashSet<string>(m_files.Keys.Select(Path.GetDirectoryName), PathUtils.PathComparer);
            foreach (string dir in m_watchers.Keys.Where(d => !usedDirs.Contains(d)).ToList())
            {
                m_watchers[dir].Dispose();
                m_watchers.Remove(dir);
            }
        }

        private void OnFileEvent(object sender, FileSystemEventArgs e) => OnChanged(e.FullPath);

        private void OnChanged(string path)
        {
            if (!NotifyChanges)
                return;
            lock (m_lock)
            {
                if (!m_files.TryGetValue(path, out MelmeliaFile file))
                    return;
                string checksum = GetChecksum(path);
                if (checksum == m_checksums[file])
                    return;
                m_checksums[file] = checksum;
                m_pending.Add(new WatchedFileInfo(file));
            }
            // Each change restarts the period, so a burst of writes is reported once.
            m_notifyTimer.Change(FileChangePeriod, Timeout.InfiniteTimeSpan);
        }

        private void RaiseFilesChanged()
        {
            List<WatchedFileInfo> changed;
            lock (m_lock)
            {
                if (!NotifyChanges || m_pending.Count == 0)
                    return;
                changed = m_pending.ToList();
            }
            FilesChanged?.Invoke(this, new FilesChangedEventArgs(changed));
        }

        /// <summary>The file's MD5 as hex, or an empty string for a missing or unreadable file.</summary>
        private static string GetChecksum(string path)
        {
            try
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    return Checksum.Md5.Calculate(stream);
                }
            }
            catch (IOException)
            {
                return string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
                return string.Empty;
            }
        }

        private sealed class Suspension : IDisposable
        {
            private FileWatcher m_owner;

            public Suspension(FileWatcher owner)
            {
                m_owner = owner;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref m_owner, null)?.EndSuspension();
            }
        }
    }
}
