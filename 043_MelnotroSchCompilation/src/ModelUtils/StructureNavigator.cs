/*
 * Follows the sheet hierarchy in both directions: from a port on a child schematic up to the sheet
 * entries of the parent sheet symbols that place that schematic, and from a sheet entry down to
 * the ports of the schematics its symbol names. Both lookups are lazy iterators, so nothing is
 * read until they are enumerated. The Has... helpers stop at the first hit through Any.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.Compilation.ModelUtils
{
    public static class StructureNavigator
    {
        public static bool HasPortAnyMatchingSheetEntries(Port port, ProjectStructure structure, ISchematicsCollection schematics)
        {
            return GetSheetEntriesOfPort(port, structure, schematics).Any();
        }
        
        public static IEnumerable<SheetEntry> GetSheetEntriesOfPort(Port port, ProjectStructure structure, ISchematicsCollection schematics)
        {
            Layer2Id portSchematicId = port.GetSchematicId();
            foreach (SchematicEntryInfo parentSchematicInfo in structure.GetSchematicParentSchematicsInfos(portSchematicId, false))
            {
                // A parent whose sheet symbol is not found by id yields no entries.
                SheetSymbol? parentSheetSymbol = schematics.Get(parentSchematicInfo.ParentSchematicId).GetObject<SheetSymbol>(parentSchematicInfo.ParentSheetSymbolId);
                string portName = port.GetName();
                if (parentSheetSymbol != null)
                {
                    // && binds tighter than ||, so an entry matches when it is a plain entry named
                    // like the port, or a repeat entry named "repeat(" + port name + ")", both
                    // compared ignoring case; port DATA therefore matches entry DATA or
                    // Repeat(data).
                    foreach (SheetEntry matchingEntry in parentSheetSymbol.GetSheetEntries().Where(sheetEntry => sheetEntry.Designator.Equals(portName, StringComparison.OrdinalIgnoreCase) && !sheetEntry.IsRepeat() || sheetEntry.Designator.Equals("repeat(" + portName + ")", StringComparison.OrdinalIgnoreCase) && sheetEntry.IsRepeat()))
                    {
                        yield return matchingEntry;
                    }
                }
            }
        }
        
        public static bool HasSheetEntryAnyMatchingPorts(SheetEntry sheetEntry, ISchematicsCollection schematics, RT_Workspace.TFlattenMode projectHierarchyMode)
        {
            return GetPortsOfSheetEntry(sheetEntry, schematics, projectHierarchyMode).Any();
        }
        
        public static IEnumerable<Port> GetPortsOfSheetEntry(SheetEntry sheetEntry, ISchematicsCollection schematics, RT_Workspace.TFlattenMode projectHierarchyMode)
        {
            // In flatten modes that are not hierarchical scopes, no port is returned.
            if (Core.ProjectUtils.ProjectUtils.IsOneOfHierarchicalScopes(projectHierarchyMode))
            {
                foreach (string schematicName in sheetEntry.OwnerObject.GetSymbolSchematicNames())
                {
                    // Schematic names that the collection does not resolve are skipped.
                    SchematicData? childSchematic = schematics.Get(schematicName);
                    if (childSchematic != null)
                    {
                        string designatorWithoutRepeat = sheetEntry.GetDesignatorWithoutRepeat();
                        // Ports are found by designator through the ports collector of the child
                        // schematic, using the designator of the entry without its repeat
                        // wrapping, to mirror the repeat(...) form matched in
                        // GetSheetEntriesOfPort.
                        foreach (Layer2Id portId in childSchematic.GetPortsCollector().GetOccurrences(designatorWithoutRepeat))
                        {
                            yield return childSchematic.GetObject<Port>(portId);
                        }
                    }
                }
            }
        }
    }
}
