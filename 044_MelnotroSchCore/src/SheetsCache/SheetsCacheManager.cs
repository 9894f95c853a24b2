/*
 * Caches loaded schematic sheets per pair of file path and project path, since one file may belong
 * to several projects, and coordinates concurrent loading of them. Three multimaps keyed
 * case-insensitively by file path hold the cached sheet with its last write time, a lock object
 * per pair and a reset event per pair that signals a finished load. One shared lock guards all
 * three maps, while callers lock the per-pair object so loading one sheet does not block others. A
 * project path of "<undefined>" matches a file's only record, and a record stored under
 * "<undefined>" is re-keyed to a real project path the first time it is looked up with one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melnotro.Sch.Base.Collections;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.Interfaces.Compilation;
using NLog;
namespace Melnotro.Sch.Core.SheetsCache
{
    using SheetTuple = ValueTuple<string, SheetInfo>;
    using ProjectTuple = ValueTuple<string, object>;
    using ProjectResetEvTuple = ValueTuple<string, ManualResetEventSlim>;
    
    internal class SheetsCacheManager : ISheetsCacheManager
    {
        /// <summary>
        /// The lookup runs under the shared lock because it may re-key an "&lt;undefined&gt;"
        /// record; a sheet whose file time differs from the stored one is reported missing but
        /// stays in the cache.
        /// </summary>
        public bool TryGetSheet(string filePath, string projectFilePath, out SchDataSheet sheet)
        {
            Logger.Trace("SheetsCacheManager.TryGetSheet (FilePath:{0}, ProjectFilePath:{1})", filePath, projectFilePath);

            lock (multiMapsSyncObject)
            {
                sheet = null;
                if (TryGetSheetRecord(filePath, projectFilePath, out var sheetRecord))
                {
                    var sheetInfo = sheetRecord.Item2;
                    if (FileHelper.GetLastWriteTime(filePath) != sheetInfo.LastWriteTime)
                    {
                        // The sheet has been changed outside of the Melnotro software, so return false
                        return false;
                    }

                    sheet = sheetInfo.Sheet;
                    return true;
                }
            }

            return false;
        }

        public void AddOrUpdateSheet(string filePath, string projectFilePath, SchDataSheet sheet)
        {
            lock (GetOrAddSheetsCacheSyncObject(filePath, projectFilePath))
            {
                Logger.Trace("SheetsCacheManager.AddOrUpdateSheet (FilePath:{0}, ProjectFilePath:{1})", filePath, projectFilePath);
                // Stores the file's current write time, so TryGetSheet treats the sheet as fresh
                // until the file changes on disk.
                AddOrUpdateSheetInternal(filePath, projectFilePath, new SheetInfo(sheet, FileHelper.GetLastWriteTime(filePath)));
            }
        }

        public void RenameSheet(string oldFilePath, string newFilePath, string projectFilePath)
        {
            // Holds the old and the new pair's lock objects together, so no caller holding either
            // of them overlaps the move.
            lock (GetOrAddSheetsCacheSyncObject(oldFilePath, projectFilePath))
            {
                lock (GetOrAddSheetsCacheSyncObject(newFilePath, projectFilePath))
                {
                    Logger.Trace("SheetsCacheManager.RenameSheet (OldFilePath:{0}, NewFilePath:{1}, ProjectFilePath:{2})",
                        oldFilePath, newFilePath, projectFilePath);
                    RenameSheetInternal(oldFilePath, newFilePath, projectFilePath);
                }
            }
        }

        public void RenameProjectOfSheet(string filePath, string oldProjectFilePath, string newProjectFilePath)
        {
            lock (GetOrAddSheetsCacheSyncObject(filePath, oldProjectFilePath))
            {
                lock (GetOrAddSheetsCacheSyncObject(filePath, newProjectFilePath))
                {
                    Logger.Trace("SheetsCacheManager.RenameProjectOfSheet (FilePath:{0}, OldProjectFilePath:{1}, NewProjectFilePath:{2})",
                        filePath, oldProjectFilePath, newProjectFilePath);
                    RenameProjectOfSheetInternal(filePath, oldProjectFilePath, newProjectFilePath);
                }
            }
        }

        public bool RemoveSheet(string filePath, string projectFilePath)
        {
            lock (GetOrAddSheetsCacheSyncObject(filePath, projectFilePath))
            {
                Logger.Trace("SheetsCacheManager.RemoveSheet (FilePath:{0}, ProjectFilePath:{1})", filePath, projectFilePath);
                // Also drops the pair's lock object record, so a later
                // GetOrAddSheetsCacheSyncObject creates a new object even while the old one is
                // still held here.
                return RemoveSheetInternal(filePath, projectFilePath, out _);
            }
        }

        public object GetOrAddSheetsCacheSyncObject(string filePath, string projectFilePath)
        {
            Logger.Trace("SheetsCacheManager.GetOrAddSheetsCacheSyncObject (FilePath:{0}, ProjectFilePath:{1})",
                filePath, projectFilePath);

            lock (multiMapsSyncObject)
            {
                // Uses the same "<undefined>" matching as the sheet lookup; when nothing matches,
                // a new lock object is stored under the given project path.
                if (!TryGetSheetSyncObjectRecord(filePath, projectFilePath, out var sheetSyncObjectRecord))
                {
                    // We don't want the client to lock globally when loading a new sheet, so we add a new synchronization object for each
                    // sheet and for each of it's corresponding projects.
                    sheetSyncObjectRecord = new ProjectTuple(projectFilePath, new object());
                    sheetsCacheSyncObjects.Add(filePath, sheetSyncObjectRecord);
                }

                return sheetSyncObjectRecord.Item2;
            }
        }

        /// <summary>
        /// Does not block: it only registers an unset event for the pair unless one with that
        /// project path already exists, matched case-insensitively with no "&lt;undefined&gt;"
        /// rules. Each call should be paired with ReleaseProjectSheetLoadingLock, or waiters give
        /// up only after their one-minute timeout.
        /// </summary>
        public void GetProjectSheetLoadingLock(string filePath, string projectFilePath)
        {
            Logger.Trace("SheetsCacheManager.GetProjectSheetLoadingLock (FilePath:{0}, ProjectFilePath:{1})",
                filePath, projectFilePath);

            lock (multiMapsSyncObject)
            {
                if (!projectSheetsLoadingResetEvents.TryGetValue(filePath, out var resetEvRecords) ||
                    resetEvRecords.All(sheetResetEvRecord => !sheetResetEvRecord.Item1.Equals(projectFilePath, StringComparison.OrdinalIgnoreCase)))
                {
                    // Add the reset event which will be set outside of the lock
                    projectSheetsLoadingResetEvents.Add(filePath, new ProjectResetEvTuple(
                        projectFilePath, new ManualResetEventSlim(false)));
                }
            }
        }

        public void ReleaseProjectSheetLoadingLock(string filePath, string projectFilePath)
        {
            Logger.Trace("SheetsCacheManager.ReleaseProjectSheetLoadingLock (FilePath:{0}, ProjectFilePath:{1})",
                filePath, projectFilePath);

            lock (multiMapsSyncObject)
            {
                if (projectSheetsLoadingResetEvents.TryGetValue(filePath, out var resetEvRecords))
                {
                    // Set the reset event 
                    var resetEvRecord = resetEvRecords.FirstOrDefault(sheetResetEvRecord =>
                        sheetResetEvRecord.Item1.Equals(projectFilePath, StringComparison.OrdinalIgnoreCase));
                    // A default tuple with a null event means no load was registered for this
                    // project, so nothing is set or removed.
                    if (resetEvRecord.Item2 != null)
                    {
                        // Setting before removal wakes waiters that already hold a reference to
                        // the event, even though later lookups no longer find it.
                        resetEvRecord.Item2.Set();
                        projectSheetsLoadingResetEvents.Remove(filePath, resetEvRecord);
                    }
                }
            }
        }

        public void WaitForProjectSheetLoadingToFinish(string filePath)
        {
            Logger.Trace("SheetsCacheManager.WaitForProjectSheetLoadingToFinish (FilePath:{0})", filePath);
            ManualResetEventSlim sheetLockObject = null;

            // Note: Every project can load a sheet separately, so in this case we will wait for the invoking project
            lock (multiMapsSyncObject)
            {
                if (projectSheetsLoadingResetEvents.TryGetValue(filePath, out var resetEvRecords))
                {
                    // With a single registered load, that load is awaited whatever its project;
                    // with several, only the active project's event is chosen, and none if that
                    // project has none.
                    if (resetEvRecords.Count == 1)
                    {
                        sheetLockObject = resetEvRecords[0].Item2;
                    }
                    else
                    {
                        var dynamicCompilator = IoCProvider.Resolve<ISchDynamicCompilatorExt>();
                        var projectFilePath = dynamicCompilator.GetActiveProject();
                        sheetLockObject = resetEvRecords.FirstOrDefault(sheetResetEvRecord =>
                            sheetResetEvRecord.Item1.Equals(projectFilePath, StringComparison.OrdinalIgnoreCase)).Item2;
                    }
                }
            }

            // Outside of the lock so we don't block other threads
            if (sheetLockObject != null && !sheetLockObject.IsSet)
            {
                Logger.Trace("SheetsCacheManager.WaitForProjectSheetLoadingToFinish (FilePath:{0}) - Waiting for the loading to finish...", filePath);
                // Waits at most one minute and does not report whether the wait timed out, so
                // callers continue either way.
                sheetLockObject.Wait(TimeSpan.FromMinutes(1));
                Logger.Trace("SheetsCacheManager.WaitForProjectSheetLoadingToFinish (FilePath:{0}) -                                  ...and it's finished.", filePath);
            }
        }

        public MultiMap<string, SheetTuple> GetSheetsCacheCopy()
        {
            lock (multiMapsSyncObject)
            {
                // Built while holding the shared lock, so the returned map can be enumerated
                // without it.
                return new MultiMap<string, SheetTuple>(sheetsCache);
            }
        }

        /// <summary>
        /// Records with a null second item count as not found. E.g. with records ("P1", x) and
        /// ("&lt;undefined&gt;", y), a lookup with "P2" finds no P2 record, takes y and stores it
        /// as ("P2", y); a later "&lt;undefined&gt;" lookup then sees two records with none
        /// undefined and searches under the active project. Callers must hold the shared lock
        /// because of this re-keying.
        /// </summary>
        private static bool TryGetValueRecord<T>(MultiMap<string, ValueTuple<string, T>> multiMap, string filePath, string projectFilePath, out ValueTuple<string, T> valueRecord)
        {
            var result = false;
            valueRecord = default;
            
            if (multiMap.TryGetValue(filePath, out var valueRecords))
            {
                // The "<undefined>" marker is compared case-sensitively, while real project paths
                // are matched ignoring case.
                if ("<undefined>".Equals(projectFilePath))
                {
                    if (valueRecords.Count == 1)
                    {
                        // Optimization: The undefined path should only be used if there is only one sheet record no matter what it's project path is.
                        result = true;
                        valueRecord = valueRecords[0];
                    }
                    else
                    {
                        // Try to find a record with the specified project file path
                        valueRecord = valueRecords.FirstOrDefault(valRecord => "<undefined>".Equals(valRecord.Item1));
                        if (valueRecord.Item2 != null)
                        {
                            result = true;
                        }
                        else
                        {
                            // The active project then drives the search below, since the file has
                            // several records and none of them is undefined.
                            projectFilePath = IoCProvider.Resolve<ISchDynamicCompilatorExt>().GetActiveProject();
                        }
                    }
                }
                
                if (!result)
                {
                    // Try to find a record with the specified project file path
                    valueRecord = valueRecords.FirstOrDefault(valRecord => valRecord.Item1.Equals(projectFilePath, StringComparison.OrdinalIgnoreCase));
                    if (valueRecord.Item2 != null)
                    {
                        result = true;
                    }
                    else
                    {
                        // Try to find a record with the undefined project file path and replace in with the project file path
                        var undefinedValueRecord = valueRecords.FirstOrDefault(valRecord => "<undefined>".Equals(valRecord.Item1));
                        if (undefinedValueRecord.Item2 != null)
                        {
                            result = true;
                            valueRecord = new ValueTuple<string, T>(projectFilePath, undefinedValueRecord.Item2);

                            // Update the cached record
                            multiMap.Remove(filePath, undefinedValueRecord);
                            multiMap.Add(filePath, valueRecord);
                        }
                    }
                }
            }

            return result;
        }

        private void AddOrUpdateSheetInternal(string filePath, string projectFilePath, SheetInfo sheetInfo)
        {
            lock (multiMapsSyncObject)
            {
                if (TryGetSheetRecord(filePath, projectFilePath, out var sheetTuple))
                {
                    sheetsCache.Remove(filePath, sheetTuple);
                    // Keeps the matched record's project path, so a lookup with "<undefined>" that
                    // matched a single "P1" record stores the new sheet under "P1" rather than
                    // under "<undefined>".
                    projectFilePath = sheetTuple.Item1; // In case there is only one undefined record in the multimap
                }

                sheetsCache.Add(filePath, new SheetTuple(projectFilePath, sheetInfo));
            }
        }

        private void RenameSheetInternal(string oldFilePath, string newFilePath, string projectFilePath)
        {
            lock (multiMapsSyncObject)
            {
                // The moved entry keeps its old last write time; if nothing was cached under the
                // old path, nothing is added under the new one. Re-locking the shared object
                // inside the helpers works because Monitor locks are re-entrant for the same
                // thread.
                if (RemoveSheetInternal(oldFilePath, projectFilePath, out var sheetInfo))
                {
                    AddOrUpdateSheetInternal(newFilePath, projectFilePath, sheetInfo);
                }
            }
        }

        private void RenameProjectOfSheetInternal(string filePath, string oldProjectFilePath, string newProjectFilePath)
        {
            lock (multiMapsSyncObject)
            {
                if (RemoveSheetInternal(filePath, oldProjectFilePath, out var sheetInfo))
                {
                    // Same remove-then-add as a sheet rename, but the file path stays and only the
                    // project path changes.
                    AddOrUpdateSheetInternal(filePath, newProjectFilePath, sheetInfo);
                }
            }
        }

        private bool RemoveSheetInternal(string filePath, string projectFilePath, out SheetInfo sheetInfo)
        {
            lock (multiMapsSyncObject)
            {
                // The lock object record is removed even when no sheet is cached; the result is
                // true only when a sheet record was removed.
                if (TryGetSheetSyncObjectRecord(filePath, projectFilePath, out var sheetSyncObjectTuple))
                {
                    sheetsCacheSyncObjects.Remove(filePath, sheetSyncObjectTuple);
                }

                if (TryGetSheetRecord(filePath, projectFilePath, out var sheetTuple))
                {
                    if (sheetsCache.Remove(filePath, sheetTuple))
                    {
                        sheetInfo = sheetTuple.Item2;
                        return true;
                    }
                }
            }

            sheetInfo = null;
            return false;
        }

        private bool TryGetSheetRecord(string filePath, string projectFilePath, out SheetTuple sheetRecord)
        {
            return TryGetValueRecord(sheetsCache, filePath, projectFilePath, out sheetRecord);
        }

        private bool TryGetSheetSyncObjectRecord(string filePath, string projectFilePath, out ProjectTuple sheetSyncObjectRecord)
        {
            return TryGetValueRecord(sheetsCacheSyncObjects, filePath, projectFilePath, out sheetSyncObjectRecord);
        }
        

        /// <summary>
        /// Guards all three multimaps; every helper that reads or changes them locks it again,
        /// relying on re-entrancy.
        /// </summary>
        private readonly object multiMapsSyncObject = new object();
        private readonly MultiMap<string, SheetTuple> sheetsCache =
            new MultiMap<string, SheetTuple>(StringComparer.OrdinalIgnoreCase);

        private readonly MultiMap<string, ProjectTuple> sheetsCacheSyncObjects =
            new MultiMap<string, ProjectTuple>(StringComparer.OrdinalIgnoreCase);

        private readonly MultiMap<string, ProjectResetEvTuple> projectSheetsLoadingResetEvents =
            new MultiMap<string, ProjectResetEvTuple>(StringComparer.OrdinalIgnoreCase);

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }

    internal static class SheetsCacheManagerFactory
    {
        /// <summary>
        /// Reads the sheets cache setting on each call and returns a new SheetsCacheManager when it
        /// is enabled, otherwise a new EmptySheetsCacheManager.
        /// </summary>
        public static ISheetsCacheManager CreateManager()
        {
            var globalSettings = IoCProvider.Resolve<Base.Settings.IGlobalSettings>();
            if (globalSettings.IsSheetsCacheEnabled())
            {
                return new SheetsCacheManager();
            }

            return new EmptySheetsCacheManager();
        }
    }
}
