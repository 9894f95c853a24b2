using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Replaces the content of the collection with <paramref name="items"/>. Nothing is touched (and no change
        /// is raised) when the content is already the same; returns whether it changed.
        /// </summary>
        public static bool Assign<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            var newItems = items?.ToList() ?? new List<T>();
            if (collection.SequenceEqual(newItems))
                return false;
            collection.Clear();
            foreach (var item in newItems)
                collection.Add(item);
            return true;
        }

        /// <summary>The index of the first item that matches, or -1.</summary>
        public static int FindIndex<T>(this IList<T> list, System.Func<T, bool> match)
        {
            for (var i = 0; i < list.Count; i++)
                if (match(list[i]))
                    return i;
            return -1;
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Add(item);
        }
    }
}
