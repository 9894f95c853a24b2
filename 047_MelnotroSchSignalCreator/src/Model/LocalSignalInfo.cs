/*
 * Signal with local range, tied to the schematic and hierarchy path where it occurs. The shorter
 * constructor supplies a plain SignalContext. The debugger display shows the full name together
 * with the schematic file name and hierarchy path, which tells apart same-named local signals on
 * different sheets.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.SignalCreator.Model
{
    [System.Diagnostics.DebuggerDisplay(
        "{FullNameInfo.FullName} (SCH: {SchematicData.GetFileName()}, HP: {HierarchyPath.ToString()})")]
    public class LocalSignalInfo : SignalInfo
    {
        public SchematicData SchematicData { get; }
        public HierarchyPath HierarchyPath { get; }
        
        public LocalSignalInfo(Layer3Id id, SignalFullNameInfo fullNameInfo, SchematicData schematicData,
            HierarchyPath hierarchyPath)
            : this(id, fullNameInfo, new SignalContext(), schematicData, hierarchyPath)
        {
        }

        public LocalSignalInfo(Layer3Id id, SignalFullNameInfo fullNameInfo, SignalContext context,
            SchematicData schematicData, HierarchyPath hierarchyPath)
            : base(id, fullNameInfo, context)
        {
            SchematicData = schematicData;
            HierarchyPath = hierarchyPath;
        }
        
        public override SignalRange GetRange() => SignalRange.eLocal;
    }
}
