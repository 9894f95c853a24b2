using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Core.Extensions
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        public static IEnumerable<T> TakeAllButLast<T>(this IList<T> items) => items.Take(items.Count - 1);

        public static IEnumerable<T> TakeAllButLast<T>(this IEnumerable<T> items)
        {
            using var enumerator = items.GetEnumerator();
            if (!enumerator.MoveNext())
                yield break;
            T previous = enumerator.Current;
            while (enumerator.MoveNext())
            {
                yield return previous;
                previous = enumerator.Current;
            }
        }
    }
}
