/*
 * Collects the unique IDs already used in a schematic and passes them to an ID generator's
 * exclusion calls, walking data containers depth first. It also handles the per-schematic mapping
 * records: these are read, handed to the project container together with a project version, and
 * then reset to the shared empty list. For device sheets, each record's new ID is tied back to its
 * handle through a pre-compile notification on the original project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.DataModel.Interfaces;
using NLog;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Utils
{
    public static class UniqueIdUtils
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Covers the SchData tree, the schematic's own ID, every connection link and every object.
        /// Objects are passed with withOnesFromSchData false, so their own SchData trees are not
        /// walked here.
        /// </summary>
        public static void CleanupUniqueIds(IUniqueIdGenerator generator, SchematicData schematic)
        {
            CleanupUniqueIds(generator, schematic.SchData);
            generator.ExcludeUniqueId(schematic.GetUniqueId());
            generator.ExcludeUniqueIds(schematic.GetConnectionLinks().Select(connectionLink => connectionLink.GetUniqueId()));
            foreach (SchematicObject schObject in schematic.GetObjects())
            {
                CleanupUniqueIds(generator, schObject, false);
            }
        }

        private static void CleanupUniqueIds(IUniqueIdGenerator generator, ISchDataContainer dataContainer)
        {
            generator.ExcludeUniqueId(dataContainer.GetUniqueId());
            generator.ExcludeUniqueIds(GetAllChildrenOfSchData(dataContainer, false).Select(childDataObject => childDataObject.GetUniqueId()));
        }

        /// <summary>
        /// Lazily yields a pre-order, depth-first walk: each child, then its descendants, then the
        /// next child, with a component's designator coming after all children. When
        /// onlySupportedObjects is true, a child whose object ID is in the ignored set is skipped
        /// together with its whole subtree. The designator is yielded regardless of that filter.
        /// </summary>
        public static IEnumerable<ISchDataObject> GetAllChildrenOfSchData(ISchDataContainer dataContainer, bool onlySupportedObjects)
        {
            for (int childIndex = 0; childIndex < dataContainer.Count(); childIndex++)
            {
                var childDataObject = dataContainer.GetAt(childIndex);
                if (!onlySupportedObjects || !ModelConsts.IgnoredGenerationIdObjectsTypes.Contains(childDataObject.GetObjectID()))
                {
                    yield return childDataObject;
                    if (childDataObject is ISchDataContainer dataChildContainer)
                    {
                        foreach (var childChildDataObject in GetAllChildrenOfSchData(dataChildContainer, onlySupportedObjects))
                        {
                            yield return childChildDataObject;
                        }
                    }
                }
            }

            if (dataContainer is ISchDataComponent dataComponent)
            {
                yield return dataComponent.GetDesignator();
            }
        }

        /// <summary>
        /// Handles the object's own ID plus, when they apply, the IDs of its sub-objects and of a
        /// connection's junctions. The SchData walk runs only when requested and only when SchData
        /// is set.
        /// </summary>
        public static void CleanupUniqueIds(IUniqueIdGenerator generator, SchematicObject schObject, bool withOnesFromSchData)
        {
            generator.ExcludeUniqueId(schObject.GetUniqueId());
            if (schObject is IComplexObject<CoreObject> complexObject)
            {
                generator.ExcludeUniqueIds(complexObject.GetObjects().Select(obj => obj.GetUniqueId()));
            }

            if (schObject is Connection connection)
            {
                generator.ExcludeUniqueIds(connection.GetJunctions().Select(junction => junction.GetUniqueId()));
            }

            if (withOnesFromSchData && schObject.SchData != null)
            {
                CleanupUniqueIds(generator, schObject.SchData);
            }
        }

        /// <summary>
        /// Accepts only strings of at least eight characters: "abcdefgh" passes, while "abcdefg",
        /// the empty string and null fail.
        /// </summary>
        public static bool IsValidUniqueId(string uniqueId)
        {
            return !string.IsNullOrEmpty(uniqueId) && uniqueId.Length >= 8;
        }

        public static bool HasAnyUniqueIdFixOccurred(ISchematicsCollection schematics)
        {
            return GetSchematicsWithUniqueIdMappingInfos(schematics).Any();
        }

        /// <summary>
        /// Takes each non-empty mapping list with its file path and the given version, clears the
        /// list on the schematic, and registers the whole batch in one call, even when the batch is
        /// empty.
        /// </summary>
        public static void RegisterAndClearAllUniqueIdMappingInfos(ISchematicsCollection schematics, IProjectContainer projectContainer, int projectVersion)
        {
            var schematicMappingInfos = new List<(int, string, IReadOnlyList<UniqueIdMappingInfo>)>();
            foreach (SchematicData schematic in GetSchematicsWithUniqueIdMappingInfos(schematics))
            {
                schematicMappingInfos.Add((projectVersion, schematic.GetFilePath(), schematic.UniqueIdMappingInfos));
                schematic.UniqueIdMappingInfos = UniqueIdConsistencyStrategy.EmptyMappingInfos;
            }

            projectContainer.RegisterUniqueIdMappings(schematicMappingInfos);
        }

        /// <summary>
        /// Lazy filter that returns only schematics with at least one mapping record; the test runs
        /// as the caller enumerates.
        /// </summary>
        public static IEnumerable<SchematicData> GetSchematicsWithUniqueIdMappingInfos(ISchematicsCollection schematics)
        {
            foreach (SchematicData schematic in schematics.Values)
            {
                if (schematic.UniqueIdMappingInfos.Count > 0)
                {
                    yield return schematic;
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no original project. Otherwise, for each mapped path that
        /// resolves to a device sheet, it schedules one pre-compile action per record linking the
        /// handle to the new ID. Paths that are not found, or are not device sheets, are skipped. A
        /// record with no matching handle in the sheet's generator throws
        /// InvalidOperationException, and notifications already registered stay in place.
        /// </summary>
        public static void RegisterNotificationsRelatedToUniqueIdsFixes(ProjectData project, IReadOnlyDictionary<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMappingsMap)
        {
            IProjectContainer projectContainer = project.Owner;
            RT_Workspace.IProject originalProject = projectContainer.OriginalProject;
            if (originalProject != null)
            {
                int projectVersion = project.Version;
                foreach (KeyValuePair<string, IReadOnlyList<UniqueIdMappingInfo>> uniqueIdMapping in uniqueIdMappingsMap)
                {
                    SchematicData schematic = project.GetSchematicByPath(uniqueIdMapping.Key);
                    if (schematic != null && schematic.IsDeviceSheet)
                    {
                        foreach (UniqueIdMappingInfo mappingInfo in uniqueIdMapping.Value)
                        {
                            string uniqueIdMappingValue = mappingInfo.NewUniqueId;
                            if (schematic.IdGenerator.TryGetSchHandleByUniqueIdMapping(uniqueIdMappingValue, out string schHandle))
                            {
                                // The lambda captures schHandle and uniqueIdMappingValue, both
                                // declared inside the loop, so each registered action keeps its
                                // own pair.
                                projectContainer.RegisterCompilationNotification(() => { originalProject.DM_AddOrSetUniqueIdMapping(schHandle, uniqueIdMappingValue); }, projectVersion, CompileNotificationType.ePreCompile, ActionId.eCommonAction);
                                Logger.Info("Notification registered: Connect SchHandle = {0} from DeviceSheet {1} with its UniqueIdMapping = {2}", schHandle, schematic.GetFileName(), uniqueIdMappingValue);
                            }
                            else
                            {
                                throw new InvalidOperationException("UniqueIdMappingInfo can't exist in SchematicData without an equivalent in related IUniqueIdGenerator.");
                            }
                        }
                    }
                }
            }
        }
    }
}
