using System.Collections.Generic;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Extensions
{
    public static class SchDataExtensions
    {
        /// <summary>The children of the container that are of the given type, without a null check.</summary>
        public static IEnumerable<T> GetObjects<T>(this ISchDataContainer container) where T : ISchDataObject
        {
            return Melnotro.Sch.Core.DesignUtils.SchematicUtils.GetObjects<T>(container.Count(), container.GetAt);
        }

        /// <summary>The children of the container that are of the given type.</summary>
        public static IEnumerable<T> GetObjectsSafe<T>(this ISchDataContainer container) where T : ISchDataObject
        {
            return Melnotro.Sch.Core.DesignUtils.SchematicUtils.GetObjectsSafe<T>(container.Count, container.GetAt);
        }

        /// <summary>The children of the container; with recursive, their children too (depth first).</summary>
        public static IEnumerable<ISchDataObject> GetAllChildrenOfSchData(this ISchDataContainer container, bool recursive)
        {
            for (int i = 0, n = container.Count(); i < n; i++)
            {
                var child = container.GetAt(i);
                if (child == null) continue;
                yield return child;
                if (recursive && child is ISchDataContainer childContainer)
                {
                    foreach (var grandChild in GetAllChildrenOfSchData(childContainer, true))
                    {
                        yield return grandChild;
                    }
                }
            }
        }
    }
}
