/*
 * Caches SchDataSheet objects keyed by a sheet file path together with its project file path. The
 * same file path can therefore appear under several projects, as the MultiMap copy shows. Besides
 * lookup, update, rename and removal, it hands out a per-sheet sync object, paired get and release
 * calls for a loading lock, and a wait that takes only the file path.
 */
using Melnotro.Sch.Base.Collections;
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.Core.SheetsCache
{
    internal interface ISheetsCacheManager
    {
        bool TryGetSheet(string filePath, string projectFilePath, out SchDataSheet sheet);
        void AddOrUpdateSheet(string filePath, string projectFilePath, SchDataSheet sheet);
        void RenameSheet(string oldFilePath, string newFilePath, string projectFilePath);
        void RenameProjectOfSheet(string filePath, string oldProjectFilePath, string newProjectFilePath);
        bool RemoveSheet(string filePath, string projectFilePath);
        object GetOrAddSheetsCacheSyncObject(string filePath, string projectFilePath);
        void GetProjectSheetLoadingLock(string filePath, string projectFilePath);
        void ReleaseProjectSheetLoadingLock(string filePath, string projectFilePath);
        void WaitForProjectSheetLoadingToFinish(string filePath);
        MultiMap<string, (string ProjectFilePath, SheetInfo SheetInfo)> GetSheetsCacheCopy();
    }
}
