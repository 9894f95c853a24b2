/*
 * Implements the sheets cache interface as a no-op variant. Lookups always miss, and every write,
 * rename and lock call returns without effect. RemoveSheet reports false. Callers can still run
 * their normal cache-then-load path against it, and each lookup falls through to loading.
 */
using Melnotro.Sch.Base.Collections;
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.Core.SheetsCache
{
    internal class EmptySheetsCacheManager : ISheetsCacheManager
    {
        public bool TryGetSheet(string filePath, string projectFilePath, out SchDataSheet sheet)
        {
            sheet = null;
            return false;
        }

        public void AddOrUpdateSheet(string filePath, string projectFilePath, SchDataSheet sheet)
        {
            // Do nothing
        }

        public void RenameSheet(string oldFilePath, string newFilePath, string projectFilePath)
        {
            // Do nothing
        }

        public void RenameProjectOfSheet(string filePath, string oldProjectFilePath, string newProjectFilePath)
        {
            // Do nothing
        }

        public bool RemoveSheet(string filePath, string projectFilePath)
        {
            // Do nothing
            return false;
        }

        public object GetOrAddSheetsCacheSyncObject(string filePath, string projectFilePath)
        {
            // Returns a fresh object on every call, so callers that lock on it never block each
            // other, even for the same sheet.
            return new object();
        }

        public void GetProjectSheetLoadingLock(string filePath, string projectFilePath)
        {
            // Do nothing
        }

        public void ReleaseProjectSheetLoadingLock(string filePath, string projectFilePath)
        {
            // Do nothing
        }

        public void WaitForProjectSheetLoadingToFinish(string filePath)
        {
            // Do nothing
        }

        public MultiMap<string, (string ProjectFilePath, SheetInfo SheetInfo)> GetSheetsCacheCopy()
        {
            // Returns null rather than an empty map, so code that copies the cache must check for
            // null.
            return null;
        }
    }
}
