/*
 * Lazily yields, in input order, each object the provider returns that is of type T, skipping ids
 * whose object is null or of another type.
 */
using System.Collections.Generic;

using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Editor
{
    public static class EditorUtils
    {
        public static IEnumerable<T> GetObjects<T>(System.Func<Layer2Id, CoreObject> dataProvider, IEnumerable<Layer2Id> objectsIds) where T : CoreObject
        {
            foreach (var id in objectsIds)
            {
                if (dataProvider(id) is T obj)
                {
                    yield return obj;
                }
            }
        }
    }
}
