namespace Melnotro.Sch.Core.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using NLog;

    using Diagnostics;

    #region Project API lock

    /// <summary>
    /// Coordinates the single compile slot, reader/writer access to the data model, the
    /// compilation-ready signal and per-document load events.
    /// </summary>
    public class ProjectSynchronization
    {
        #region Fields

        private readonly object documentsLoadedEventsSyncObject = new object();

        private readonly SemaphoreSlim compileSemaphore;

        /// <summary>
        /// Lock that guards access to the API (schModel)
        /// </summary>
        private readonly ReaderWriterLockSlim dataAccessLock;

        /// <summary>
        /// That's an event raised when compilation data is ready
        /// </summary>
        private readonly ManualResetEventSlim compilationInitEvent;

        /// <summary>
        /// Events raised when document is loaded in the editor
        /// </summary>
        private readonly Dictionary<string, ManualResetEventSlim> documentsLoadedEvents;

        #endregion

        #region Constructor & Factory Method

        public ProjectSynchronization()
        {
            // A count of one makes compilation mutually exclusive and not re-entrant; a second
            // acquire on the same thread blocks.
            this.compileSemaphore = new SemaphoreSlim(1, 1);

            // Recursion is allowed so nested read or write sections on one thread do not deadlock.
            this.dataAccessLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

            this.compilationInitEvent = new ManualResetEventSlim(false);
            this.documentsLoadedEvents = new Dictionary<string, ManualResetEventSlim>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The copy constructor is meant only for synchronization because
        /// compilation synchronization and locks should be preserved during switching data models.
        /// </summary>
        public ProjectSynchronization(ProjectSynchronization synchronization)
        {
            this.compileSemaphore = synchronization.compileSemaphore;
            this.dataAccessLock = synchronization.dataAccessLock;
            this.compilationInitEvent = synchronization.compilationInitEvent;
            this.documentsLoadedEventsSyncObject = synchronization.documentsLoadedEventsSyncObject;
            this.documentsLoadedEvents = synchronization.documentsLoadedEvents;
        }

        #endregion

        #region Synchronization API

        /// <summary>
        /// Locks compilation to avoid simultaneous compilations.
        /// </summary>
        public void GetCompileLock(string lockInfo)
        {
            Logger.Debug("Compile lock... ({0}) (thId:{1})", lockInfo, Thread.CurrentThread.ManagedThreadId);
            this.compileSemaphore.Wait();
            Logger.Debug("            ...acquired (thId:{0})", Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Releases acquired compilation lock.
        /// </summary>
        public void ReleaseCompileLock()
        {
            this.compileSemaphore.Release();
            Logger.Debug("Compiling lock released");
        }

        /// <summary>
        /// Locks L2 access reader lock to be safe while entities to be updated from another thread.
        /// </summary>
        public void GetDataAccessReaderLock(string lockInfo)
        {
            Logger.Debug("L2 access reader lock... ({0}) (thId:{1})", lockInfo, Thread.CurrentThread.ManagedThreadId);
            this.dataAccessLock.EnterReadLock();
            Logger.Debug("                     ...acquired (thId:{0})", Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Releases acquired L2 access reader lock.
        /// </summary>
        public void ReleaseDataAccessReaderLock()
        {
            this.dataAccessLock.ExitReadLock();
            Logger.Debug("L2 access reader lock released");
        }

        /// <summary>
        /// Locks L2 access writer lock to be safe while entities are being updated from another thread.
        /// </summary>
        public void GetDataAccessWriterLock(string lockInfo)
        {
            Logger.Debug("L2 access write lock... ({0}) (thId:{1})", lockInfo, Thread.CurrentThread.ManagedThreadId);
            this.dataAccessLock.EnterWriteLock();
            Logger.Debug("                    ...acquired (thId:{0})", Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Releases acquired L2 access writer lock.
        /// </summary>
        public void ReleaseDataAccessWriterLock()
        {
            this.dataAccessLock.ExitWriteLock();
            Logger.Debug("L2 access writer lock released");
        }

        /// <summary>
        /// Waits for compilation data to be ready.
        /// </summary>
        public void WaitForCompilationData(TimeSpan timeSpan)
        {
            Logger.Debug("Wait for compilation data...");
            // The result of the wait is ignored, so execution continues after a timeout even if
            // the data is not ready.
            this.compilationInitEvent.Wait(timeSpan);
            Logger.Debug("                         ...done");
        }

        /// <summary>
        /// Sets event that notifies subscribers how compilation data is ready.
        /// </summary>
        public void CompilationDataReady()
        {
            Logger.Debug("Compilation data ready...");
            this.compilationInitEvent.Set();
        }

        /// <summary>
        /// Sets manual reset event that notifies subscribers when document is loaded.
        /// </summary>
        /// <param name="documentPath">document path</param>
        public void SetDocumentLoadingLock(string documentPath)
        {
            Logger.Debug("Document loading lock... ({0}) (thId:{1})", documentPath, Thread.CurrentThread.ManagedThreadId);
            lock (this.documentsLoadedEventsSyncObject)
            {
                // Calling this again for a document already loading reuses its event, so several
                // set calls are cleared by one release.
                if (!this.documentsLoadedEvents.TryGetValue(documentPath, out var documentLoadedEvent))
                {
                    documentLoadedEvent = new ManualResetEventSlim(false);
                    this.documentsLoadedEvents.Add(documentPath, documentLoadedEvent);
                }
            }
        }

        /// <summary>
        /// Releases document loading lock.
        /// </summary>
        /// <param name="documentPath">document path</param>
        public void ReleaseDocumentLoadingLock(string documentPath)
        {
            Logger.Debug("Release document loading lock... ({0}) (thId:{1})", documentPath, Thread.CurrentThread.ManagedThreadId);
            lock (this.documentsLoadedEventsSyncObject)
            {
                if (this.documentsLoadedEvents.TryGetValue(documentPath, out var documentLoadedEvent))
                {
                    // The event is set before removal, so threads already waiting on it wake up.
                    documentLoadedEvent.Set();
                    this.documentsLoadedEvents.Remove(documentPath);
                }
            }
        }

        /// <summary>
        /// Waits until a document is loaded in the editor.
        /// </summary>
        /// <param name="documentPath">document path</param>
        /// <param name="timeSpan">wait time</param>
        /// <return>True if a document has been actually waited for loading, otherwise False</return>
        public bool WaitForDocumentLoading(string documentPath, TimeSpan timeSpan)
        {
            ManualResetEventSlim manualResetEvent;

            // The event is fetched under the lock and waited on outside it, so other documents can
            // still be registered or released during the wait.
            lock (this.documentsLoadedEventsSyncObject)
            {
                if (!this.documentsLoadedEvents.TryGetValue(documentPath, out manualResetEvent) ||
                    manualResetEvent.IsSet)
                {
                    return false;
                }
            }

            Logger.Debug("Wait for document loading... ({0}) (thId:{1})", documentPath, Thread.CurrentThread.ManagedThreadId);
            // A timeout still returns true, so true means a wait happened, not that loading
            // finished.
            manualResetEvent.Wait(timeSpan);

            Logger.Debug("                   ...done");

            return true;
        }

        /// <summary>
        /// Called when resource has been renamed.
        /// </summary>
        /// <param name="oldPath">previous full path to the document</param>
        /// <param name="newPath">new full path to the document</param>
        public void DocumentRenamed(string oldPath, string newPath)
        {
            lock (this.documentsLoadedEventsSyncObject)
            {
                if (this.documentsLoadedEvents.TryGetValue(oldPath, out var manualResetEvent))
                {
                    // Registers the same event under the new path and keeps the old entry. Add
                    // throws if the new path is already present.
                    this.documentsLoadedEvents.Add(newPath, manualResetEvent);
                }
            }
        }

        /// <summary>
        /// Drains the pending document events one at a time. Returns true only if some wait
        /// actually happened before the map became empty.
        /// </summary>
        public bool WaitForAllDocumentsLoad(CancellationToken token)
        {
            var wait = false;
            do
            {
                string firstPath;
                ManualResetEventSlim manualResetEvent;

                lock (this.documentsLoadedEventsSyncObject)
                {
                    if (this.documentsLoadedEvents.Count == 0)
                    {
                        return wait;
                    }

                    var kvp = this.documentsLoadedEvents.First();
                    firstPath = kvp.Key;
                    manualResetEvent = kvp.Value;
                }

                if (!manualResetEvent.IsSet)
                {
                    wait = true;
                    Logger.Debug("Wait for document loading... ({0}) (thId:{1})", firstPath, Thread.CurrentThread.ManagedThreadId);
                    // Blocks with no timeout; only cancellation ends it early, and that throws
                    // OperationCanceledException.
                    manualResetEvent.Wait(token);

                    Logger.Debug("                         ...done");
                }

                lock (this.documentsLoadedEventsSyncObject)
                {
                    // The entry is removed even when it was found still unset, so each pass
                    // shrinks the map.
                    this.documentsLoadedEvents.Remove(firstPath);
                }

            } while (!token.IsCancellationRequested);

            return false;
        }

        #endregion

        private readonly static Logger Logger = LogManager.GetCurrentClassLogger();
    }

    #endregion
}
