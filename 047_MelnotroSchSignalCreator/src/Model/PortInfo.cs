/*
 * Represents a port as an out-link object whose type is always eObjectTypePort. Value exposes the
 * Port passed in. LinkSheetEntry stays null until SetLinkSheetEntry is called, and SheetEntryInfo
 * holds the matching reverse link.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class PortInfo : OutLinkInfo
    {
        public new Port Value => base.Value as Port;

        public SheetEntryInfo LinkSheetEntry { get; private set; }

        public PortInfo(Layer3Id id,
            Port port,
            HierarchyPath hierarchyPath,
            int? busSignalIndex = null,
            HarnessEntriesPath harnessEntriesPath = null,
            int? repeatValue = null) : base(id, TObjectId.eObjectTypePort, port, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue)
        {
        }

        public void SetLinkSheetEntry(SheetEntryInfo linkSheetEntry)
        {
            LinkSheetEntry = linkSheetEntry;
        }
    }
}
