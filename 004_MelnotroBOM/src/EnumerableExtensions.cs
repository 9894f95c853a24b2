using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
    public static class EnumerableExtensions
    {
        public static bool Nothing<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }

        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        /// <summary>The first item with the smallest key.</summary>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> items, Func<TSource, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            using (var enumerator = items.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new InvalidOperationException("Sequence contains no elements.");
                var min = enumerator.Current;
                var minKey = keySelector(min);
                while (enumerator.MoveNext())
                {
                    var key = keySelector(enumerator.Current);
                    if (comparer.Compare(key, minKey) < 0)
                    {
                        min = enumerator.Current;
                        minKey = key;
                    }
                }
                return min;
            }
        }

        public static bool NullOrNothing<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }
    }
}
