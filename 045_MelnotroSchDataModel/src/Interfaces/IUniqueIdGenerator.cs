/*
 * Declares one contract that creates unique id strings, excludes ids from use, maps schematic
 * handles to id mappings and runs actions under a lock. A second contract lets an object report
 * and clear its previous unique id.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Interfaces;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Interfaces
{
    public interface IUniqueIdGenerator
    {
        string ProjectFilePath { get; set; }

        string GenerateUniqueId();
        /// <summary>
        /// Returns whether an id must be replaced. Through out parameters it also gives the new id
        /// and whether a handle mapping was added; C# requires both to be assigned on every return.
        /// </summary>
        bool IsRegenerationOfUniqueIdRequired(string uniqueId, string schHandle, ISchDataObject dataObject, out string newUniqueId, out bool wasNewMappingAdded);
        void ExcludeUniqueIds(IEnumerable<string> uniqueIds);
        void ExcludeUniqueId(string uniqueId);
        void ProcessEnd();
        void EnableUniqueIdsExcluding();
        void DisableUniqueIdsExcluding();
        void ExcludeUniqueIdMapping(string schHandle);
        void AddOrSetUniqueIdMapping(string schHandle, string uniqueIdMapping);
        bool TryGetSchHandleByUniqueIdMapping(string uniqueIdMapping, out string schHandle);

        void LockAndExecute(System.Action action);
    }

    public interface IKeepPreviousUniqueId
    {
        string GetUniqueIdPrevious();
        void ResetUniqueIdPrevious();
    }
}
