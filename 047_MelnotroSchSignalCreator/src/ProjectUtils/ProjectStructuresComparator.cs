/*
 * Compares two project structures and their schematic collections and reports the kinds of
 * difference found as combined ProjectStructuresDifferences flags, with eNone meaning no
 * difference. The structure check walks the SchematicEntriesWithIgnores dictionaries key by key
 * and then compares each entry's parent and child info lists position by position. The data check
 * compares SchDataInstanceId for every schematic id present in both collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.SignalCreator.ProjectUtils
{
    public static class ProjectStructuresComparator
    {
        /// <summary>
        /// The two checks are independent, and each adds its own flag, so the result can carry both
        /// flags at once.
        /// </summary>
        public static ProjectStructuresDifferences Compare(ProjectStructure projectStructure1, ProjectStructure projectStructure2,
            ISchematicsCollection schematics1, ISchematicsCollection schematics2)
        {
            ProjectStructuresDifferences differences = ProjectStructuresDifferences.eNone;

            if (!Compare(projectStructure1, projectStructure2, out var projectStructureDifferences))
                differences |= projectStructureDifferences;

            if (!Compare(schematics1, schematics2, out var schematicsDifferences))
                differences |= schematicsDifferences;

            return differences;
        }

        private static bool Compare(ProjectStructure projectStructure1, ProjectStructure projectStructure2, out ProjectStructuresDifferences differences)
        {
            differences = ProjectStructuresDifferences.eNone;

            // NOTE: Only the schematic entries are compared; the top schematic id in particular is not,
            // because it could differ even with the same schematic entries dictionaries values.
            if (!Compare(projectStructure1.SchematicEntriesWithIgnores, projectStructure2.SchematicEntriesWithIgnores))
                differences |= ProjectStructuresDifferences.eDifferentSchematicEntries;

            return differences == ProjectStructuresDifferences.eNone;
        }

        private static bool Compare(IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntriesWithIgnores1, IReadOnlyDictionary<Layer2Id, SchematicEntry> schematicEntriesWithIgnores2)
        {
            bool equal = true;

            // When the counts are equal, finding every key of the first dictionary in the second
            // also proves that the two key sets are the same.
            if (schematicEntriesWithIgnores1.Count != schematicEntriesWithIgnores2.Count)
                equal = false;
            else
            {
                foreach (var kvp1 in schematicEntriesWithIgnores1)
                {
                    if (!schematicEntriesWithIgnores2.TryGetValue(kvp1.Key, out var schematicEntry2) ||
                       !Compare(kvp1.Value, schematicEntry2))
                    {
                        equal = false;
                        break;
                    }
                }
            }

            return equal;
        }

        private static bool Compare(SchematicEntry schematicEntry1, SchematicEntry schematicEntry2)
        {
            bool equal = true;

            var parentInfos1 = schematicEntry1.GetParentSchematicsInfos();
            var parentInfos2 = schematicEntry2.GetParentSchematicsInfos();

            // Child lists are compared only when the parent lists match, since a single mismatch
            // already decides the result.
            if (!Compare(parentInfos1, parentInfos2))
                equal = false;
            else
            {
                var childInfos1 = schematicEntry1.GetChildSchematicsInfos();
                var childInfos2 = schematicEntry2.GetChildSchematicsInfos();

                if (!Compare(childInfos1, childInfos2))
                    equal = false;
            }

            return equal;
        }

        /// <summary>
        /// Infos are matched by position, not searched for, so the same links in a different order
        /// count as a difference; Build sorts each entry's lists before a structure is created.
        /// </summary>
        private static bool Compare(IReadOnlyList<SchematicEntryInfo> schematicsInfos1, IReadOnlyList<SchematicEntryInfo> schematicsInfos2)
        {
            bool equal = true;

            if (schematicsInfos1.Count != schematicsInfos2.Count)
                equal = false;
            else
            {
                for (int i = 0; i < schematicsInfos1.Count; i++)
                {
                    var schematicInfo1 = schematicsInfos1[i];
                    var schematicInfo2 = schematicsInfos2[i];

                    // The instance name comparison is ordinal and case-sensitive, so names that
                    // differ only in letter case count as different here, even though channel
                    // numbering in the builder treats such names as one.
                    if (schematicInfo1.ParentSchematicId != schematicInfo2.ParentSchematicId ||
                        schematicInfo1.ChildSchematicId != schematicInfo2.ChildSchematicId ||
                        schematicInfo1.ParentSheetSymbolId != schematicInfo2.ParentSheetSymbolId ||
                        !string.Equals(schematicInfo1.InstanceName, schematicInfo2.InstanceName) ||
                        schematicInfo1.ChannelIndex != schematicInfo2.ChannelIndex ||
                        schematicInfo1.ChannelValue != schematicInfo2.ChannelValue)
                    {
                        equal = false;
                        break;
                    }

                }
            }

            return equal;
        }

        /// <summary>
        /// A schematic id present in only one collection is skipped by the intersection and sets no
        /// flag in this check.
        /// </summary>
        private static bool Compare(ISchematicsCollection schematics1, ISchematicsCollection schematics2, out ProjectStructuresDifferences differences)
        {
            differences = ProjectStructuresDifferences.eNone;

            // NOTE: SchDataInstanceId is the GUID representing the data of the schematic;
            // it is compared for the schematics present in both collections.
            foreach (var id in schematics1.Ids.Intersect(schematics2.Ids))
            {
                Guid guid1 = schematics1.Get(id).SchDataInstanceId;
                Guid guid2 = schematics2.Get(id).SchDataInstanceId;

                if (guid1 != guid2)
                    differences |= ProjectStructuresDifferences.eDifferentSchDataSheets;
            }

            return differences == ProjectStructuresDifferences.eNone;
        }
    }
}
