/*
 * Watches project and library files, tracking watched, missing and pending entries plus project
 * file checksums, and raises FilesChanged. Start takes an optional delay, Suspend returns an
 * IDisposable, and files are added singly or for a whole project state.
 */
using System;
using System.Collections.Generic;

using MELMELIA.IO;

namespace MELMELIA.AppsCommon
{
    public interface IFileWatcher : IDisposable
    {
        bool NotifyChanges { get; }

        IEnumerable<string> WatchedFiles { get; }

        IEnumerable<string> MissingFiles { get; }

        IEnumerable<string> PendingFiles { get; }

        IReadOnlyDictionary<MelmeliaFile, string> ProjectFileChecksums { get; }

        void RemoveFromPending(IEnumerable<WatchedFileInfo> filesToRemove);

        TimeSpan FileChangePeriod { get; set; }

        bool WatchersEnabled { get; }

        void Start(TimeSpan delay = default(TimeSpan));

        void Stop();

        void Clear();

        IDisposable Suspend();

        void AddFile(MelmeliaFile file);

        void RemoveFile(MelmeliaFile file);

        void AddProject(IProjectState projectState);

        void LibraryFilesUpdated(IEnumerable<string> filePathsUpdated);
		
        event EventHandler<FilesChangedEventArgs> FilesChanged;
	}
}
