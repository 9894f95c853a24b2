/*
 * Pairs an object priority with a hierarchy path; HierarchyPriority negates the path length, so a
 * length-3 path scores -3, below a length-1 path.
 */
using Melnotro.Sch.SignalCreator.Project;

namespace Melnotro.Sch.SignalCreator.Model
{
    public struct SignalNamerPriorities
    {
        public readonly int ObjectPriority;
        public readonly HierarchyPath HierarchyPath;
        public int HierarchyPriority => -HierarchyPath.Length;
        
        public SignalNamerPriorities(int objectPriority, HierarchyPath hierarchyPath)
        {
            ObjectPriority = objectPriority;
            HierarchyPath = hierarchyPath;
        }
    }
}
