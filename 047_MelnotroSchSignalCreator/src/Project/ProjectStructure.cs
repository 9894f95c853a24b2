/*
 * Holds a project's schematic hierarchy behind get-only properties: the flatten mode, two maps
 * from schematic id to entry (the second also holding schematics beyond ignored sheet symbols),
 * the top schematic id and the ids of schematics off the main path. Parent and child lookups read
 * only the map without ignores. They return a shared empty list when the mode is not one of the
 * hierarchical scopes, unless the caller sets ignoreScope. GetNoMainPathSchematics resolves the
 * stored ids against a schematics collection passed in by the caller.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.SignalCreator.Project
{
    public class ProjectStructure
    {
        /// <summary>
        /// Shared zero-capacity list handed out by the lookups below, so callers get an empty list
        /// instead of null.
        /// </summary>
        private static readonly List<SchematicEntryInfo> EmptyEntryInfos = new List<SchematicEntryInfo>(0);

        public RT_Workspace.TFlattenMode HierarchyMode { get; }
        public IReadOnlyDictionary<Layer2Id, SchematicEntry> SchematicEntries { get; } // only for pathed and non-hierarchical objects
        public IReadOnlyDictionary<Layer2Id, SchematicEntry> SchematicEntriesWithIgnores { get; } // for pathed, non-hierarchical objects and object beyond an ignore sheet symbol
        public Layer2Id TopSchematicId { get; } // valid schematic id if the structure was built from design explorer; for free document this is the active schematic
        public IReadOnlyList<Layer2Id> NoMainPathSchematicsIds { get; }

        public ProjectStructure(RT_Workspace.TFlattenMode hierarchyMode, IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntries,
                IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntriesWithIgnores, Layer2Id topSchematicId, IReadOnlyList<Layer2Id> noMainPathSchematicsIds)
        {
            HierarchyMode = hierarchyMode;
            SchematicEntries = schematicEntries;
            SchematicEntriesWithIgnores = schematicEntriesWithIgnores;
            TopSchematicId = topSchematicId;
            NoMainPathSchematicsIds = noMainPathSchematicsIds;
        }

        /// <summary>
        /// Returns null when the id is not in SchematicEntries, including schematics found only in
        /// SchematicEntriesWithIgnores.
        /// </summary>
        public SchematicEntry GetSchematicEntry(Layer2Id schematicId)
        {
            SchematicEntries.TryGetValue(schematicId, out var schematicEntry);
            return schematicEntry;
        }

        /// <summary>
        /// "Main path" here means membership in SchematicEntries, not in the map with ignores.
        /// </summary>
        public bool IsSchematicInMainPath(Layer2Id schematicId)
        {
            return SchematicEntries.ContainsKey(schematicId);
        }

        /// <summary>
        /// The result is empty in three cases: the mode is not hierarchical and ignoreScope is
        /// false, the id is unknown, or the entry returns null.
        /// </summary>
        public IReadOnlyList<SchematicEntryInfo> GetSchematicParentSchematicsInfos(Layer2Id schematicId, bool ignoreScope = false)
        {
            if (!ignoreScope && !Melnotro.Sch.Core.ProjectUtils.ProjectUtils.IsOneOfHierarchicalScopes(HierarchyMode))
            {
                return EmptyEntryInfos;
            }
            SchematicEntries.TryGetValue(schematicId, out var schematicEntry);
            return schematicEntry?.GetParentSchematicsInfos() ?? EmptyEntryInfos;
        }

        /// <summary>
        /// Follows the same empty-result rules as the parent lookup; ProjectStructureWriter passes
        /// true so it gets children in any flatten mode.
        /// </summary>
        public IReadOnlyList<SchematicEntryInfo> GetSchematicChildSchematicsInfos(Layer2Id schematicId, bool ignoreScope = false)
        {
            if (!ignoreScope && !Melnotro.Sch.Core.ProjectUtils.ProjectUtils.IsOneOfHierarchicalScopes(HierarchyMode))
            {
                return EmptyEntryInfos;
            }
            SchematicEntries.TryGetValue(schematicId, out var schematicEntry);
            return schematicEntry?.GetChildSchematicsInfos() ?? EmptyEntryInfos;
        }

        /// <summary>
        /// Evaluated lazily, so each enumeration scans every entry again; several schematic ids can
        /// come back for one sheet symbol.
        /// </summary>
        public IEnumerable<Layer2Id> GetSchematicIdsOfSheetSymbol(Layer2Id sheetSymbolId)
        {
            return SchematicEntries.Values.Where(schEntry => schEntry.IsChildOfGivenSheetSymbol(sheetSymbolId))
                                          .Select(entry => entry.SchematicId);
        }

        public IReadOnlyDictionary<Layer2Id, SchematicEntry> GetSchematicEntriesWithIgnores()
        {
            return SchematicEntriesWithIgnores;
        }

        /// <summary>
        /// Ids that the collection cannot resolve are skipped without notice; output order follows
        /// NoMainPathSchematicsIds.
        /// </summary>
        public IEnumerable<SchematicData> GetNoMainPathSchematics(ISchematicsCollection schematics)
        {
            foreach (Layer2Id noMainPathSchematicId in NoMainPathSchematicsIds)
            {
                if (schematics.TryGet(noMainPathSchematicId, out SchematicData noMainPathSchematic))
                {
                    yield return noMainPathSchematic;
                }
            }
        }
    }
}
