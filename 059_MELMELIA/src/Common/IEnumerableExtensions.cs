using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Common
{
    /// <summary>
    /// Extension methods over IEnumerable. The iterator methods check their arguments in a separate
    /// non-iterator method so bad input throws at the call.
    /// </summary>
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Never ends on its own, so callers must bound it, for example with Take. With an empty
        /// source the loop keeps restarting and yields nothing.
        /// </summary>
        public static IEnumerable<T> InfiniteLoop<T>(this IEnumerable<T> source)
        {
            while (true)
            {
                foreach (var t in source)
                {
                    yield return t;
                }
            }
        }

        public static IEnumerable<T> Loop<T>(this IEnumerable<T> source, int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            return LoopCore(source, count);
        }

        /// <summary>
        /// This is an iterator, so it runs only when enumerated. Loop does the count check outside
        /// it so a negative count throws at the call, not on the first MoveNext. Each pass
        /// enumerates source again, so source must be re-enumerable. A count of 0 yields nothing.
        /// </summary>
        private static IEnumerable<T> LoopCore<T>(this IEnumerable<T> source, int count)
        {
            for (int i = 0; i < count; i++)
            {
                foreach (var t in source)
                    yield return t;
            }
        }

        //sum

        public static uint Sum(this IEnumerable<uint> source)
        {
            Guard.AgainstNull(source, "source");

            // uint addition wraps in an unchecked context: 4294967295 + 1 gives 0.
            uint sum = 0;
            foreach (uint v in source)
            {
                sum += v;
            }

            return sum;
        }

        public static uint Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, uint> selector)
        {
            Guard.AgainstNull(source, "source");

            uint sum = 0;
            foreach (TSource v in source)
            {
                sum += selector(v);
            }

            return sum;
        }

        //atleastcount

        public static bool AtLeast<T>(this IEnumerable<T> source, int minCount)
        {
            Guard.AgainstNull(source, "source");

            if (minCount < 0)
            {
                throw new ArgumentOutOfRangeException("minCount");
            }

            // Zero is met by any sequence, including an empty one, without enumerating it.
            if (minCount == 0)
            {
                return true;
            }

            int count = 0;
            foreach (var item in source)
            {
                // Returns as soon as minCount items are seen, so the rest of the source is never
                // enumerated. This works on infinite sequences.
                if (++count >= minCount)
                {
                    return true;
                }
            }

            return false;
        }

        //firstOrDefault

        public static T FirstOrDefault<T>(this IEnumerable<T> source, T defaultValue)
        {
            Guard.AgainstNull(source, "source");

            // Returns the first element even when it equals default(T) or null. defaultValue is
            // used only for an empty source.
            foreach (var v in source)
            {
                return v;
            }

            return defaultValue;
        }

        public static T FirstOrDefault<T>(this IEnumerable<T> source, T defaultValue, Func<T, bool> predicate)
        {
            Guard.AgainstNull(source, "source");
            Guard.AgainstNull(predicate, "predicate");

            foreach (var v in source)
            {
                // The predicate stops at the first match, so later elements are never enumerated.
                if (predicate(v))
                    return v;
            }

            return defaultValue;
        }

        //unique

        public static T UniqueOrDefault<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer = null)
        {
            // Empty and ambiguous both give default(T) here, so callers can't tell them apart.
            return UniqueOrDefault(source, default(T), default(T), comparer);
        }

        public static T UniqueOrDefault<T>(this IEnumerable<T> source, T defaultValue, IEqualityComparer<T> comparer = null)
        {
            return UniqueOrDefault(source, defaultValue, defaultValue, comparer);
        }

        public static T UniqueOrDefault<T>(this IEnumerable<T> source, T defaultValue, T emptyValue, IEqualityComparer<T> comparer = null)
        {
            Guard.AgainstNull(source, "source");

            comparer = comparer ?? EqualityComparer<T>.Default;

            // Distinct is lazy, so enumeration stops once a second distinct value appears. { 3, 3
            // } gives 3, { 3, 4 } gives defaultValue, and { } gives emptyValue.
            using (var e = source.Distinct(comparer).GetEnumerator())
            {
                T result = emptyValue;
                if (e.MoveNext())
                {
                    result = e.Current;
                    if (e.MoveNext())
                    {
                        result = defaultValue;
                    }
                }
                return result;
            }
        }

        //foreach

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            int index = 0;
            foreach (T item in source)
            {
                // The index starts at 0 and goes up by one per item.
                action(item, index++);
            }
        }

        /// <summary>
        /// Returns a Dictionary from a set of KVP's
        /// </summary>
        /// <typeparam name="TKey">Key type of dictionary</typeparam>
        /// <typeparam name="TValue">Value type of dictionary</typeparam>
        /// <param name="pairs">The set of KVP's to construct a dictionary from</param>
        /// <returns>The dictionary constructed from the given values</returns>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            return pairs.ToDictionary(EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Returns a Dictionary from a set of KVP's
        /// </summary>
        /// <typeparam name="TKey">Key type of dictionary</typeparam>
        /// <typeparam name="TValue">Value type of dictionary</typeparam>
        /// <param name="pairs">The set of KVP's to construct a dictionary from</param>
        /// <returns>The dictionary constructed from the given values</returns>
        /// <param name="comparer">The comparer to provide to the dictionary</param>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> pairs, IEqualityComparer<TKey> comparer)
        {
            Guard.AgainstNull(pairs, "pairs");
            Guard.AgainstNull(comparer, "comparer");

            var result = new Dictionary<TKey, TValue>(comparer);
            foreach (var item in pairs)
            {
                // Add throws ArgumentException on a key the comparer sees as a duplicate, so pairs
                // must have unique keys.
                result.Add(item.Key, item.Value);
            }

            return result;
        }
 
        /// <summary>
        /// Returns the index of the given item when comparing using the default equality comparer
        /// </summary>
        /// <typeparam name="T">Type of list</typeparam>
        /// <param name="source">List to search in</param>
        /// <param name="item">Item to find</param>
        /// <returns>Index of item in list</returns>
        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            return source.IndexOf(item, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// Returns the index of the given item when comparing using the given comparer
        /// </summary>
        /// <typeparam name="T">Type of list</typeparam>
        /// <param name="source">List to search in</param>
        /// <param name="item">Item to find</param>
        /// <param name="compare">Comparison function</param>
        /// <returns>Index of item in list</returns>
        public static int IndexOf<T>(this IEnumerable<T> source, T item, IEqualityComparer<T> compare)
        {
            int index = 0;
            foreach (var i in source)
            {
                // The index counts positions in enumeration order from 0. -1 means no match.
                if (compare.Equals(i, item))
                {
                    return index;
                }
                index += 1;
            }
            return -1;
        }

        public static string StringJoin<T>(this IEnumerable<T> source, string separator)
        {
            // Each element is turned into text with ToString. Null elements become empty text.
            return string.Join(separator, source);
        }

        public static HashSet<T> ToSet<T>(this IEnumerable<T> thisCollection)
        {
            // Duplicates collapse under the default comparer for T.
            return new HashSet<T>(thisCollection);
        }

        public static HashSet<T> ToSet<T>(this IEnumerable<T> thisCollection, IEqualityComparer<T> comparer)
        {
            return new HashSet<T>(thisCollection, comparer);
        }

        public static ITwoWayEnumerator<T> GetTwoWayEnumerator<T>(this IEnumerable<T> thisCollection)
        {
            return new TwoWayEnumerator<T>(thisCollection);
        }

        public static IEnumerable<T> Singleton<T>(T item)
        {
            // A one-element sequence holding item, which may be null.
            return Enumerable.Repeat(item, 1);
        }

        public static IEnumerable<T> DistinctBy<T, Key>(this IEnumerable<T> thisCollection, Func<T, Key> keySelector)
        {
            // GroupBy reads the whole source before yielding. It keeps the first item per key, in
            // order of each key's first appearance.
            return thisCollection.GroupBy(keySelector).Select(grp => grp.First());
        }

        public static IEnumerable<IEnumerable<T>> Chunks<T>(this IEnumerable<T> list, int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // A count of 0 returns the whole list as one chunk, even when the list is empty. Any
            // positive count on an empty list yields no chunks.
            if (count == 0)
            {
                return IEnumerableExtensions.Singleton(list);
            }

            return ChunksCore(list, count);
        }

        /// <summary>
        /// Kept apart from Chunks so the count check throws at the call. The one enumerator lives
        /// across yields and is disposed only when the outer enumeration ends or is disposed.
        /// </summary>
        private static IEnumerable<IEnumerable<T>> ChunksCore<T>(this IEnumerable<T> list, int count)
        {
            using (IEnumerator<T> enumerator = list.GetEnumerator())
            {
                while (true)
                {
                    var innerList = GetChunkList(enumerator, count);
                    if (innerList == null)
                    {
                        yield break;
                    }

                    yield return innerList;
                }
            }
        }

        /// <summary>
        /// A null return marks the end of the source. The last chunk may be shorter: 5 items with
        /// count 2 give [a, b], [c, d], [e]. Each chunk is a filled list, so it stays valid after
        /// the outer enumeration moves on.
        /// </summary>
        private static IEnumerable<T> GetChunkList<T>(IEnumerator<T> enumerator, int count)
        {
            List<T> innerList = new List<T>(count);
            for (int j = 0; j < count; j++)
            {
                if (!enumerator.MoveNext())
                {
                    break;
                }
                innerList.Add(enumerator.Current);
            }

            if (innerList.Count == 0)
            {
                return null;
            }
            else
            {
                return innerList;
            }
        }

        public static IEnumerable<T> RemoveRepeats<T>(this IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException();
            }
            return RemoveRepeatsCore(list);
        }

        /// <summary>
        /// Only drops values equal to the one just before, so { 1, 1, 2, 1 } gives { 1, 2, 1 }. The
        /// first flag is needed because lastValue starts as default(T), and without it a leading 0
        /// or null would be dropped.
        /// </summary>
        private static IEnumerable<T> RemoveRepeatsCore<T>(IEnumerable<T> list)
        {
            bool first = true;
            T lastValue = default(T);
            foreach (T value in list)
            {
                if ((first) || !EqualityComparer<T>.Default.Equals(lastValue, value))
                {
                    yield return value;
                    first = false;
                }

                lastValue = value;
            }
        }

        ///	<summary>
        ///	Check that two collections contain the same set of values,
        /// using the default equality comparer for T.
        ///
        ///	Duplicates are not checked by count, meaning
        ///	{ A, A, A, B, C } and { A, B, C, C, C } will be considered
        ///	equal for the purposes of this test.
        ///	</summary>
        ///	<typeparam name="T">Type of data to compare</typeparam>
        ///	<param name="thisCollection">Collection to test for equality</param>
        ///	<param name="other">Collection to test for equality against</param>
        ///	<returns>true if both collections contain the same distinct values, false otherwise</returns>
        public static bool IsSameSet<T>(this IEnumerable<T> thisCollection, IEnumerable<T> other)
        {
            return IsSameSet(thisCollection, EqualityComparer<T>.Default, other);
        }

        ///	<summary>
        ///	Check that two collections contain the same set of values,
        /// using the default equality comparer for T.
        ///
        ///	Duplicates are not checked by count, meaning
        ///	{ A, A, A, B, C } and { A, B, C, C, C } will be considered
        ///	equal for the purposes of this test.
        ///	</summary>
        ///	<typeparam name="T">Type of data to check against this collection</typeparam>
        ///	<param name="thisCollection">Collection to check for this array</param>
        ///	<param name="items">Values the collection should be checking against</param>
        ///	<returns>true if collection contains all specified values and has no other values, false otherwise</returns>
        public static bool IsSameSet<T>(this IEnumerable<T> thisCollection, params T[] items)
        {
            // Uses the default comparer for T, with items treated as the other collection.
            return IsSameSet(thisCollection, items.AsEnumerable());
        }

        ///	<summary>
        ///	Check that two collections contain the same set of values.
        ///
        ///	Duplicates are not checked by count, meaning
        ///	{ A, A, A, B, C } and { A, B, C, C, C } will be considered
        ///	equal for the purposes of this test.
        ///	</summary>
        ///	<typeparam name="T">Type of data to compare</typeparam>
        ///	<param name="thisCollection">Collection to test for equality</param>
        ///	<param name="comparer">Equality comparer to use to compare values</param>
        ///	<param name="other">Collection to test for equality against</param>
        ///	<returns>true if both collections contain the same distinct values, false otherwise</returns>
        public static bool IsSameSet<T>(this IEnumerable<T> thisCollection, IEqualityComparer<T> comparer, IEnumerable<T> other)
        {
            // Two null collections count as the same set. Exactly one null gives false and never
            // throws.
            if (thisCollection == null && other == null)
            {
                return true;
            }

            if (thisCollection == null || other == null)
            {
                return false;
            }

            // Counts distinct values of thisCollection, so the check ignores duplicates. For { A,
            // A, B } against { B, A }, xCount is 2 and yCount is 2, which gives true.
            var d = new HashSet<T>(comparer);

            // Count the distinct values of thisCollection
            int xCount = 0;
            foreach (var a in thisCollection)
            {
                if (d.Add(a))
                {
                    // Keep track of the count of X
                    xCount += 1;
                }
            }

            // Check numbers
            var seen = new HashSet<T>(comparer);
            int yCount = 0;
            foreach (var b in other)
            {
                // Any value of other that is missing from thisCollection ends the check early.
                // Once the loop completes, equal distinct counts prove that other covered every
                // value in d.
                if (!d.Contains(b, comparer))
                {
                    return false;
                }

                if (seen.Add(b))
                {
                    yCount += 1;
                }
            }

            return yCount == xCount;
        }

        ///	<summary>
        ///	Check that two collections contain the same set of values.
        ///
        ///	Duplicates are not checked by count, meaning
        ///	{ A, A, A, B, C } and { A, B, C, C, C } will be considered
        ///	equal for the purposes of this test.
        ///	</summary>
        ///	<typeparam name="T">Type of data to check against this collection</typeparam>
        ///	<param name="thisCollection">Collection to check for this array</param>
        ///	<param name="comparer">Equality comparer to use to compare arguments</param>
        ///	<param name="items">Values the collection should be checking against</param>
        ///	<returns>true if collection contains all specified values and has no other values, false otherwise</returns>
        public static bool IsSameSet<T>(this IEnumerable<T> thisCollection, IEqualityComparer<T> comparer, params T[] items)
        {
            return IsSameSet(thisCollection, comparer, items.AsEnumerable());
        }

        //	<summary>
        //	Check that all values in the source collection are equal to each other, using the given
        // equality comparer for U.
        //
        //	If so, set commonValue to be the common value and return true.
        //	</summary>
        //	<typeparam name="T">Type of data in collection.</typeparam>
        //	<typeparam name="U">Type of data to compare.</typeparam>
        //	<param name="list">Collection to test for equality</param>
        //	<param name="selector">Method to transform values before checking equality</param>
        //	<param name="comparer">Comparer to use to compare equality of values</param>
        //	<param name="commonValue">out - Value returned by function if all values are equal</param>
        //	<returns>true if all values returned by function are equal when called on every member of the collection, false otherwise</returns>
        public static bool AllEqual<T, U>(this IEnumerable<T> list, Func<T, U> selector, IEqualityComparer<U> comparer, out U commonValue)
        {
            // distinctValues is lazy, so Count and Single each enumerate the source and run the
            // selector again. The source must give the same values twice. An empty source gives
            // false with default(U).
            var distinctValues = list.Select(selector).Distinct(comparer);
            if (distinctValues.Count() == 1)
            {
                commonValue = distinctValues.Single();
                return true;
            }

            commonValue = default(U);
            return false;
        }

        //	<summary>
        //	Check that all values in the source collection are equal to each other, using the default
        // equality comparer for U.
        //
        //	If so, set commonValue to be the result of selecr(first value in sequence) and return true.
        //	</summary>
        //	<typeparam name="T">Type of data in collection.</typeparam>
        //	<typeparam name="U">Type of data to compare.</typeparam>
        //	<param name="list">Collection to test for equality</param>
        //	<param name="selector">Method to transform values before checking equality</param>
        //	<param name="commonValue">out - Value returned by function if all values are equal</param>
        //	<returns>true if all values returned by function are equal when called on every member of the collection, false otherwise</returns>
        public static bool AllEqual<T, U>(this IEnumerable<T> list, Func<T, U> selector, out U commonValue)
        {
            return list.AllEqual(selector, EqualityComparer<U>.Default, out commonValue);
        }

        //	<summary>
        //	Check that all values of T in the source collection are equal to each other.
        //
        //	If so, set commonValue to be the result of selecr(first value in sequence) and return true.
        //	</summary>
        //	<typeparam name="T">Type of data in collection.</typeparam>
        //	<param name="list">Collection to test for equality</param>
        //	<param name="comparer">Comparer to use to compare equality of values</param>
        //	<param name="commonValue">out - The value if all values are equal</param>
        //	<returns>true if all values returned are equal when called on every member of the collection, false otherwise</returns>
        public static bool AllEqual<T>(this IEnumerable<T> list, IEqualityComparer<T> comparer, out T commonValue)
        {
            return list.AllEqual(x => x, comparer, out commonValue);
        }

        //	<summary>
        //	Check that all values of T in the source collection are equal to each other, using the default
        // equality comparer for T.
        //
        //	If so, set commonValue to be the result of selecr(first value in sequence) and return true.
        //	</summary>
        //	<typeparam name="T">Type of data in collection.</typeparam>
        //	<param name="list">Collection to test for equality</param>
        //	<param name="commonValue">out - The value if all values are equal</param>
        //	<returns>true if all values returned are equal when called on every member of the collection, false otherwise</returns>
        public static bool AllEqual<T>(this IEnumerable<T> list, out T commonValue)
        {
            return list.AllEqual(x => x, out commonValue);
        }

        //	<summary>
        //	Check that all values of T in the source collection are equal to each other, using the default
        // equality comparer for T.
        //	</summary>
        //	<typeparam name="T">Type of data in collection.</typeparam>
        //	<param name="thisCollection">Collection to test for equality</param>
        //	<returns>true if all values returned are equal when called on every member of the collection, false otherwise</returns>
        public static bool AllEqual<T>(this IEnumerable<T> thisCollection)
        {
            T c;
            // An empty collection gives false, not true.
            return AllEqual(thisCollection, out c);
        }

        public static IEnumerable<T> Except<T>(this IEnumerable<T> listA, IEnumerable<T> listB, Func<T, T, bool> lambda)
        {
            // Enumerable.Except also removes duplicates within listA, so each kept value appears
            // once.
            return listA.Except(listB, new LambdaEqualityComparer<T>(lambda));
        }

        public static bool SequenceEqual<T>(this IEnumerable<T> listA, IEnumerable<T> listB, Func<T, T, bool> lambda)
        {
            // Order and length both matter, unlike IsSameSet.
            return listA.SequenceEqual(listB, new LambdaEqualityComparer<T>(lambda));
        }
    }
}
