/*
 * Represents a sheet entry as an out-link object whose type is always eObjectTypeSheetEntry. Value
 * exposes the SheetEntry passed in. LinkPort stays null until SetLinkPort is called, and PortInfo
 * holds the matching reverse link.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class SheetEntryInfo : OutLinkInfo
    {
        public new SheetEntry Value => base.Value as SheetEntry;

        public PortInfo LinkPort { get; private set; }

        public SheetEntryInfo(Layer3Id id,
            SheetEntry sheetEntry,
            HierarchyPath hierarchyPath,
            int? busSignalIndex = null,
            HarnessEntriesPath harnessEntriesPath = null,
            int? repeatValue = null) : base(id, TObjectId.eObjectTypeSheetEntry, sheetEntry, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue)
        {
        }

        public void SetLinkPort(PortInfo linkPort)
        {
            LinkPort = linkPort;
        }
    }
}
