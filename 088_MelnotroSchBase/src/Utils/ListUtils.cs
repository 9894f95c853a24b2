/*
 * Turns a count and an index getter into a lazy sequence. Each item is fetched only when
 * enumeration reaches it, and a count of zero or less yields nothing.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Base.Utils
{
    public static class ListUtils
    {
        public static IEnumerable<T> GetObjects<T>(this int count, Func<int, T> getterFunc)
        {
            for (int i = 0; i < count; ++i)
            {                
                yield return getterFunc.Invoke(i);
            }
        }

        public static IEnumerable<T> GetObjectsRelease<T>(this int count, Func<int, T> getterFunc, object owner)
        {
            for (int i = 0; i < count; ++i)
            {
                // The wrapper disposes, releasing the item, when the caller moves to the next
                // element or stops enumerating. A yielded object must not be used after that step.
                using (var obj = new ComWrapperExt<T>(getterFunc.Invoke(i), owner))
                {
                    yield return obj.Value;
                }
            }
        }
    }
}
