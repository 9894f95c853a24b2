/*
 * Bundles the project-wide data a signal trace reads: the project data and options, the flatten
 * mode used for compiling, connection naming, hierarchies, structure, and the collectors of
 * project-scope and local power objects.
 */
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;

namespace Melnotro.Sch.SignalCreator.Signals
{
    public interface ISignalTraceContext
    {
        ProjectData Project { get; }
        ProjectOptions ProjectOptions { get; }
        TFlattenMode HierarchyModeForCompile { get; }
        ConnectionNameProvider ConnectionNameProvider { get; }
        ProjectHierarchies Hierarchies { get; }
        ProjectStructure Structure { get; }
        ProjectScopeObjectsCollector ProjectScopeObjectsCollector { get; }
        LocalPowerObjectsCollector LocalPowerObjectsCollector { get; }
    }
}
