using System.Collections.Generic;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects.Iterator
{
    /// <summary>
    /// Iteration over the engine objects that wrap a data container's children.
    /// </summary>
    public static class SchIteratorExtensions
    {
        public static IEnumerable<T> GetObjects<T>(this ISchDataObject container, TLookupDepth depth, TObjectId objectId)
        {
            return SchIterator.GetObjects<T>(container, depth, objectId);
        }

        public static IEnumerable<T> GetObjects<T>(this ISchDataObject container, TLookupDepth depth, TObjectSet objectSet)
        {
            return SchIterator.GetObjects<T>(container, depth, objectSet);
        }

        public static IEnumerable<T> GetObjects<T>(this ISchDataObject container, TLookupDepth depth, HashSet<TObjectId> objectSet)
        {
            return SchIterator.GetObjects<T>(container, depth, objectSet);
        }
    }
}

namespace Melnotro.Sch.DataModel.EngineObjects.Iterator
{
    public partial class SchIterator
    {
        /// <summary>
        /// The overloads without a depth iterate at the default depth of a new iterator.
        /// </summary>
        public static IEnumerable<T> GetObjects<T>(ISchDataObject container, TObjectId objectId)
        {
            return new SchIterator(container, new SchIterator().Depth, objectId).GetObjects<T>();
        }

        public static IEnumerable<T> GetObjects<T>(ISchDataObject container, TObjectSet objectSet)
        {
            return new SchIterator(container, new SchIterator().Depth, objectSet).GetObjects<T>();
        }

        public static IEnumerable<T> GetObjects<T>(ISchDataObject container, HashSet<TObjectId> objectSet)
        {
            return GetObjects<T>(container, new SchIterator().Depth, objectSet);
        }
    }
}
