/*
 * Null-tolerant extension helpers for lists, sequences and arrays; IsNullOrEmpty is the shared
 * test that Foreach and TheSameAs build on.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace FPGA.PinMapper.Helpers
{
    internal static  class CollectionHelper
    {
        internal static void AddIfNotNull<T>(this List<T> list, T item)
        {
            if(item != null)
                list.Add(item);
        }

        internal static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            if (enumerable == null)
                return true;
            // Collections report their count directly, so only other sequences fall through to
            // Any, which starts an enumeration.
            if (enumerable is ICollection collection)
                return collection.Count == 0;
            if (enumerable is ICollection<T> collection2)
                return collection2.Count == 0;
            return !enumerable.Any();
        }

        internal static void Foreach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            if (enumerable.IsNullOrEmpty())
                return;
            foreach (var item in enumerable)
                action(item);
        }

        /// <summary>
        /// Calls Equals on each set member in turn and stops at the first match; an empty set gives
        /// false.
        /// </summary>
        internal static bool InSet<T>(this T value, params T[] set)
        {
            foreach (var item in set)
                if (item.Equals(value))
                    return true;
            return false;
        }

        /// <summary>
        /// Null and empty arrays count as equal, so null against new int[0] gives true, while null
        /// against {1} gives false; otherwise the elements are compared in order.
        /// </summary>
        internal static bool TheSameAs<T>(this T[] array1, T[] array2)
        {
            if (array1.IsNullOrEmpty() && array2.IsNullOrEmpty())
                return true;
            if (array1.IsNullOrEmpty() || array2.IsNullOrEmpty())
                return false;
            return array1.SequenceEqual(array2);
        }
    }
}
