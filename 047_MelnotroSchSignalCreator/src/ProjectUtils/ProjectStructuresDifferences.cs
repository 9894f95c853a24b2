/*
 * Bit flags for how two project structures differ, combinable with bitwise OR; eNone means none.
 */
using System;

namespace Melnotro.Sch.SignalCreator.ProjectUtils
{
    [Flags]
    public enum ProjectStructuresDifferences
    {
        eNone = 0,
        eDifferentSchematicEntries = 1 << 0,
        eDifferentSchDataSheets = 1 << 1,
        // Names the callers use for these members.
        StructuresAreDifferent = eDifferentSchematicEntries,
        AutoSheetNumberingBlanketsCountHasChanged = eDifferentSchDataSheets
    }
}
