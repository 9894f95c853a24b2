/*
 * Moves a hierarchy path one level down through a sheet symbol, but only when the compile's
 * flatten mode is a hierarchical scope; for any other mode it returns HierarchyPath.Empty and
 * drops the incoming path.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;

namespace Melnotro.Sch.SignalCreator.Extensions
{
    public static class HierarchyPathExtensions
    {
        public static HierarchyPath MoveDownIfPossible(this HierarchyPath hierarchyPath, TFlattenMode projectHierarchyMode,
            SheetSymbol parentSheetSymbol, string designator)
        {
            if (!Core.ProjectUtils.ProjectUtils.IsOneOfHierarchicalScopes(projectHierarchyMode))
            {
                return HierarchyPath.Empty;
            }
            
            return hierarchyPath.MoveDown(parentSheetSymbol.Id, parentSheetSymbol.GetSchematicId(), designator);
        }
    }
}
