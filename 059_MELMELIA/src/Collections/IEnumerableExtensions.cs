using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Reactive;
using System.Reactive.Disposables;
using MELMELIA.Common;

namespace MELMELIA.Collections
{
    public static class IEnumerableExtensions
    {
        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            EqualityComparer<T> equalityComparer = EqualityComparer<T>.Default;
            return IndexOf(source, item, equalityComparer);
        }

        public static int IndexOf<T>(this IEnumerable<T> source, T item, IEqualityComparer<T> compare)
        {
            int index = 0;
            // Enumeration stops at the first match. The index is zero-based, and -1 means no item
            // matched.
            foreach (T x in source)
            {
                if (compare.Equals(x, item)) return index;
                ++index;
            }

            return -1;
        }

        public static string StringJoin<T>(this IEnumerable<T> source, string separator)
        {
            return string.Join(separator, source);
        }

        //Uses the supplied function to get a string representation of each collection object, and joins them together with the specified separator
        public static string StringJoin<T>(this IEnumerable<T> source, string separator, Func<T, string> getString)
        {
            return string.Join(separator, source.Select(i => getString(i)));
        }

        //Similar to string.join, but may use a different separator for the final item
        public static string StringJoin<T>(this IEnumerable<T> source, string separator, string finalSeparator)
        {
            var count = 0;
            var sb = new StringBuilder();
            T twoBack = default(T);
            T oneBack = default(T);
            foreach (T element in source)
            {
                // Items are emitted two behind the one just read, so the last two items are still
                // held when the loop ends and can be joined with finalSeparator. For a, b, c with
                // ", " and " and ", the loop appends "a", and the tail adds ", b and c".
                if (count >= 2)
                {
                    //From the second item onwards we proceed to append the separators before the items
                    //We could do the reverse - put the separators after each item, except for the last one
                    //but this seems to generate worse code as we have to test for possibly having reached the
                    //last item which we must avoid separating from the next item. 
                    if (count >= 3) sb.Append(separator);
                    sb.Append(twoBack);
                }

                twoBack = oneBack;
                oneBack = element;
                ++count;
            }

            // The tail covers the short cases: three or more items put the ordinary separator
            // before the second-to-last item, two items give "a and b", one gives "a", and an
            // empty source gives an empty string.
            if (count >= 3) { sb.Append(separator); }
            if (count >= 2) { sb.Append(twoBack); sb.Append(finalSeparator); }
            if (count >= 1) { sb.Append(oneBack.ToString()); }
            return sb.ToString();
        }

        //Presents a stream of objects by looping endlessly through an IEnumerable of objects.
        public static IEnumerable<T> InfiniteLoop<T>(this IEnumerable<T> source)
        {
            while (true)
            {
                // If source is empty, this loop never yields and never ends.
                foreach (var item in source) yield return item;
            }
        }

        //Presents a stream of objects by looping a specified number of times around an IEnumerable of objects.
        public static IEnumerable<T> Loop<T>(this IEnumerable<T> source, int count)
        {
            // This is checked at the call, not deferred. Each pass enumerates source again from
            // the start, and a count of zero yields nothing.
            if (count < 0)
                throw new ArgumentOutOfRangeException();

            return loopItems();

            IEnumerable<T> loopItems()
            {
                for (int i = 0; i < count; ++i)
                {
                    foreach (var item in source) yield return item;
                }
            }
        }

        /// <summary>
        /// The missing Sum overload for an enumerable of unsigned integers.
        /// </summary>
        public static uint Sum(this IEnumerable<uint> source)
        {
            Guard.AgainstNull(source, nameof(source));

            uint sum = 0;
            // uint addition wraps on overflow unless the build uses checked arithmetic.
            foreach (uint n in source) { sum += n; }

            return sum;
        }

        /// <summary>
        /// The missing Sum overload for an enumerable of timespans.
        /// </summary>
        public static TimeSpan Sum(this IEnumerable<TimeSpan> source)
        {
            Guard.AgainstNull(source, nameof(source));

            TimeSpan sum = TimeSpan.Zero;
            // TimeSpan addition throws OverflowException if the total goes out of range.
            foreach (var n in source) { sum += n; }
            return sum;
        }

        /// <summary>
        /// The missing Sum overload for an enumerable of unsigned integers projected from another collection.
        /// </summary>
        public static uint Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, uint> selector)
        {
            Guard.AgainstNull(source, nameof(source));

            uint sum = 0;
            foreach (var item in source) { sum += selector(item); }
            return sum;
        }

        /// <summary>
        /// The missing Average overload for an enumerable of timespans.
        /// </summary>
        public static TimeSpan Average(this IEnumerable<TimeSpan> source)
        {
            Guard.AgainstNull(source, nameof(source));

            long sum = 0L;
            int count = 0;
            foreach (TimeSpan v in source)
            {
                sum += v.Ticks;
                ++count;
            }

            if (count <= 0) throw new InvalidOperationException("The source sequence contains no values");
            // Integer division truncates the mean to whole ticks: 10 and 15 ticks average to 12
            // ticks. An empty source throws rather than returning zero.
            return TimeSpan.FromTicks(sum / count);
        }

        /// <summary>
        /// Determines whether the sequence contains at least minCount number of elements.
        /// Returns as soon as minCount elements are counted, meaning that it does not necessarily have to enumerate the entire sequence.
        /// </summary>
        public static bool AtLeast<T>(this IEnumerable<T> source, int minCount)
        {
            Guard.AgainstNull(source, nameof(source));
            Guard.AgainstNegative(minCount, nameof(minCount));

            // Zero is always met, so source is not enumerated.
            if (minCount == 0) return true;
            int count = 0;
            foreach (var item in source)
            {
                // This returns as soon as the count is reached, so the rest of the sequence is
                // never read.
                if (++count >= minCount) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a list of all the (second and) subsequent duplicate items in the source sequence.
        /// Comparsions are made using the default equality comparer.
        /// </summary>
        public static IEnumerable<T> Duplicates<T>(this IEnumerable<T> source)
        {
            return Duplicates<T, T>(source, x => x, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// Returns a list of all the (second and) subsequent duplicate items in the source sequence (keyed on keySelector).
        /// Comparsions are made using the default equality comparer.
        /// </summary>
        public static IEnumerable<T> Duplicates<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return Duplicates(source, keySelector, EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Returns a list of all the (second and) subsequent duplicate items in the source sequence.
        /// </summary>
        public static IEnumerable<T> Duplicates<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer)
        {
            return Duplicates<T, T>(source, x => x, comparer);
        }

        /// <summary>
        /// Returns a list of all the (second and) subsequent duplicate items in the source sequence (keyed on keySelector).
        /// </summary>
        public static IEnumerable<T> Duplicates<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            Guard.AgainstNull(source, nameof(source));

            return findDuplicates();

            IEnumerable<T> findDuplicates()
            {
                // The set is created on each enumeration, so every enumeration of the result
                // starts with nothing seen. For keys 1, 2, 1, 1 the third and fourth items are
                // yielded, and the first occurrence never is.
                HashSet<TKey> seenSet = new HashSet<TKey>(comparer);

                foreach (var item in source)
                {
                    var k = keySelector(item);
                    if(seenSet.Contains(k)) yield return item;
                    else seenSet.Add(k);
                }
            }
        }

        //For the rare cases where the first item might be null
        public static T FirstOrDefault<T>(this IEnumerable<T> source, T defaultValue)
        {
            Guard.AgainstNull(source, nameof(source));

            foreach (var item in source)
            {
                // Only the first item is read. Passing a defaultValue that no item can equal tells
                // an empty source apart from a null first item.
                return item;
            }
            return defaultValue;
        }

        //For the rare cases where the first item might be null
        public static T FirstOrDefault<T>(this IEnumerable<T> source, T defaultValue, Func<T, bool> predicate)
        {
            Guard.AgainstNull(source, nameof(source));
            Guard.AgainstNull(predicate, nameof(predicate));

            foreach (var item in source)
            {
                if (predicate(item)) return item;
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns the sequence's single item or default if the sequence is empty or contains more than one item.
        /// </summary>
        public static T UniqueOrDefault<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer = null)
        {
            return UniqueOrDefault(source, default(T), default(T), comparer);
        }

        /// <summary>
        /// Returns the sequence's single item or defaultValue if the sequence is empty or contains more than one item.
        /// </summary>
        public static T UniqueOrDefault<T>(this IEnumerable<T> source, T defaultValue, IEqualityComparer<T> comparer = null)
        {
            return UniqueOrDefault(source, defaultValue, defaultValue, comparer);
        }

        /// <summary>
        /// Returns the sequence's single item or defaultValue if the sequence contains more than one item, or emptyValue if the sequence is empty.
        /// </summary>
        public static T UniqueOrDefault<T>(this IEnumerable<T> source, T defaultValue, T emptyValue, IEqualityComparer<T> comparer = null)
        {
            Guard.AgainstNull(source, nameof(source));

            comparer = comparer ?? EqualityComparer<T>.Default;
            // Distinct makes repeated equal items count as one, so 5, 5 returns 5. At most two
            // distinct items are read before deciding.
            using (var enumerator = source.Distinct(comparer).GetEnumerator())
            {
                // An empty source gives emptyValue, two or more distinct items give defaultValue,
                // and exactly one gives that item.
                var unique = emptyValue;
                if (enumerator.MoveNext())
                {
                    unique = enumerator.Current;
                    if (enumerator.MoveNext())
                    {
                        unique = defaultValue;
                    }
                }
                return unique;
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            var itemNumber = 0;
            foreach (var item in source)
            {
                // The index passed to action starts at zero and rises by one per item.
                action(item, itemNumber++);
            }
        }

        public static HashSet<T> ToSet<T>(this IEnumerable<T> thisCollection)
        {
            return new HashSet<T>(thisCollection);
        }

        public static HashSet<T> ToSet<T>(this IEnumerable<T> thisCollection, IEqualityComparer<T> comparer)
        {
            return new HashSet<T>(thisCollection, comparer);
        }

        public static SortedSet<T> ToSortedSet<T>(this IEnumerable<T> thisCollection)
        {
            return new SortedSet<T>(thisCollection);
        }

        public static SortedSet<T> ToSortedSet<T>(this IEnumerable<T> thisCollection, IComparer<T> comparer)
        {
            return new SortedSet<T>(thisCollection, comparer);
        }

        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(
            this IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            return ToDictionary(pairs, EqualityComparer<TKey>.Default);
        }

        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(
            this IEnumerable<KeyValuePair<TKey, TValue>> pairs, IEqualityComparer<TKey> comparer)
        {
            Guard.AgainstNull(pairs, nameof(pairs));
            Guard.AgainstNull(comparer, nameof(comparer));

            var dict = new Dictionary<TKey, TValue>(comparer);
            foreach(var kv in pairs)
            {
                // Add throws on a duplicate key as judged by comparer, rather than overwriting it.
                dict.Add(kv.Key, kv.Value);
            }

            return dict;
        }

        public static ITwoWayEnumerator<T> GetTwoWayEnumerator<T>(this IEnumerable<T> thisCollection)
        {
            return new TwoWayEnumerator<T>(thisCollection);
        }

        public static IEnumerable<T> Singleton<T>(T item)
        {
            // The result is a sequence with exactly one element, even when item is null.
            return Enumerable.Repeat(item, 1);
        }

        /// <summary>
        /// Invokes the given function the given number of times and returns the results.
        /// </summary>
        public static IEnumerable<T> RepeatFunction<T>(Func<T> function, int count)
        {
            Guard.AgainstNull(function, nameof(function));
            Guard.AgainstNegative(count, nameof(count));

            // Arguments are checked at the call, while function runs once per item and only as the
            // result is enumerated, again on every enumeration.
            return invokeFunction();

            IEnumerable<T> invokeFunction()
            {
                for (var i = 0; i < count; i++)
                {
                    yield return function();
                }
            }
        }

        public static IEnumerable<T> DistinctBy<T, Key>(this IEnumerable<T> thisCollection, Func<T, Key> keySelector)
        {
            // GroupBy keeps keys in first-seen order, and First takes the earliest item for each
            // key. The whole source is buffered on the first enumeration.
            return thisCollection.GroupBy(keySelector).Select(grp => grp.First());
        }

        public static IEnumerable<IEnumerable<T>> Chunks<T>(this IEnumerable<T> list, int count)
        {
            // This is checked at the call rather than on first enumeration, because the iterator
            // is a local function and its body is deferred.
            if (count < 0)
                throw new ArgumentOutOfRangeException();

            // A count of zero yields the whole source as one chunk instead of looping without end
            // on empty blocks.
            if (count == 0)
                return Singleton(list);

            return extendChunks();

            IEnumerable<IEnumerable<T>> extendChunks()
            {
                // A single enumerator is shared by every chunk, so the source is read once, in
                // order, and each block continues where the previous one stopped.
                using (var enumerator = list.GetEnumerator())
                {
                    IEnumerable<T> block;
                    while ((block = getBlock(enumerator)) != null) yield return block;
                }
            }

            IEnumerable<T> getBlock(IEnumerator<T> enumerator)
            {
                // Each chunk is a fully buffered list, so a chunk stays valid after the caller
                // moves on to the next one. For a, b, c, d, e with count 2 the chunks are [a, b],
                // [c, d], [e].
                var buffer = new List<T>(count);
                for (var i = 0; i < count; i++)
                {
                    if (!enumerator.MoveNext()) break;
                    buffer.Add(enumerator.Current);
                }

                // An empty buffer means the source had nothing left. Null ends the outer loop, so
                // no empty trailing chunk is yielded.
                return buffer.Count == 0 ? null : buffer;
            }
        }

        /// <summary>
        /// Contracts a sequence of repeated items to remove runs of more than one repeated item.
        /// Comparisons are made using the default equality comparer.
        /// </summary>
        public static IEnumerable<T> RemoveRepeats<T>(this IEnumerable<T> list)
        {
            Guard.AgainstNull(list, nameof(list));

            return removeRepeatedItems();

            IEnumerable<T> removeRepeatedItems()
            {
                using (var enumerator = list.GetEnumerator())
                {
                    // The flag makes sure the first item is yielded even when it equals
                    // default(T), which previous starts as. For 1, 1, 2, 1 this yields 1, 2, 1.
                    bool first = true;
                    var previous = default(T);
                    var equality = EqualityComparer<T>.Default;

                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;

                        if (first || !equality.Equals(previous, current))
                        {
                            yield return current;
                        }

                        first = false;
                        previous = current;
                    }
                }
            }
        }

        /// <summary>
        /// Returns all items in a sequence that have been seen before, removing the duplicates
        /// and any unique items from the result.
        /// </summary>
        public static IEnumerable<T> RepeatedItems<T>(this IEnumerable<T> sequence)
        {
            Guard.AgainstNull(sequence, nameof(sequence));

            return findRepeatedItems();

            IEnumerable<T> findRepeatedItems()
            {
                var uniqueItems = new HashSet<T>();

                // Add returns false for an item already in the set, so every occurrence after the
                // first is returned. For 1, 2, 1, 1, 3 the result is 1, 1.
                foreach (var i in sequence)
                {
                    if (!uniqueItems.Add(i)) yield return i;
                }
            }
        }

        /// <summary>
        /// Determines if the sets in this and other are of the same length, and contain the
        /// same elements in any order. Comparisons are made using the default equality comparer.
        /// </summary>
        public static bool IsSameSet<T>(this IEnumerable<T> thisCollection, IEnumerable<T> other)
        {
            return IsSameSet(thisCollection, EqualityComparer<T>.Default, other);
        }

        /// <summary>
        /// Determines if the sets in this and other are of the same length, and contain the
        /// same elements in any order. Comparisons are made using the default equality comparer.
        /// </summary>
        public static bool IsSameSet<T>(this IEnumerable<T> thisCollection, params T[] items)
        {
            return IsSameSet(thisCollection, items.AsEnumerable());
        }

        /// <summary>
        /// Determines if the sets in this and other are of the same length, and contain the
        /// same elements in any order.
        /// </summary>
        public static bool IsSameSet<T>(this IEnumerable<T> @this, IEqualityComparer<T> comparer, IEnumerable<T> other)
        {
            @this = @this ?? throw new ArgumentNullException(nameof(@this));
            other = other ?? throw new ArgumentNullException(nameof(other));

            var thisElements = new HashSet<T>(comparer);
            // The counts are of raw elements, repeats included, not of distinct elements.
            var thisSetCount = 0;
            foreach (T element in @this)
            {
                thisElements.Add(element);
                ++thisSetCount;
            }

            var otherElements = new HashSet<T>(comparer);
            var otherSetCount = 0;
            foreach (T element in other)
            {
                // This returns false at the first element of other that is missing from this,
                // without reading the rest of other.
                if (!thisElements.Contains(element)) return false;
                otherElements.Add(element);
                ++otherSetCount;
            }

            return (otherSetCount == thisSetCount) && (otherElements.Count == thisElements.Count);
        }

        /// <summary>
        /// Determines if the sets in this and other are of the same length, and contain the
        /// same elements in any order.
        /// </summary>
        public static bool IsSameSet<T>(this IEnumerable<T> thisCollection, IEqualityComparer<T> comparer,
            params T[] items)
        {
            return IsSameSet(thisCollection, comparer, items.AsEnumerable());
        }

        /// <summary>
        /// Determines whether all the elements of the source sequence all have the same value when projected using the specified selector,
        /// as determined using equality in the supplied comparer.
        /// This method enumerates the entire source sequence, and is O(<paramref name="list"/>.Count)
        /// </summary>
        /// <param name="commonValue">
        /// When the method returns true, the commonValue parameter will contain the common value produced by the selector function
        /// for all members of the source sequence. When the method returns false the commonValue parameter will be the default(T).        
        /// </param>
        public static bool AllEqual<T, U>(this IEnumerable<T> list, Func<T, U> selector, IEqualityComparer<U> comparer, out U commonValue)
        {
            // u is lazy, so Count and Single each enumerate list and run selector again. An empty
            // list has a count of zero and returns false.
            var u = list.Select(selector).Distinct(comparer);
            if (u.Count() == 1)
            {
                commonValue = u.Single();
                return true;
            }
            else
            {
                commonValue = default(U);
                return false;
            }
        }


        /// <summary>
        /// Determines whether all the elements of the source sequence all have the same value when projected using the specified selector,
        /// as determined using equality in the default comparer.
        /// This method enumerates the entire source sequence, and is O(<paramref name="list"/>.Count)
        /// </summary>
        /// <param name="commonValue">
        /// When the method returns true, the commonValue parameter will contain the common value produced by the selector function
        /// for all members of the source sequence. When the method returns false the commonValue parameter will be the default(T).
        /// </param>
        public static bool AllEqual<T, U>(this IEnumerable<T> list, Func<T, U> selector, out U commonValue)
        {
            return list.AllEqual(selector, EqualityComparer<U>.Default, out commonValue);
        }

        /// <summary>
        /// Determines whether all the elements of the source sequence all are equal, as determined using equality in the
        /// supplied comparer.
        /// This method enumerates the entire source sequence, and is O(<paramref name="list"/>.Count)
        /// </summary>
        /// <param name="commonValue">
        /// When the method returns true, the commonValue parameter will contain the common value of the members of the source sequence.
        /// When the method returns false the commonValue parameter will be the default(T).
        /// </param>
        public static bool AllEqual<T>(this IEnumerable<T> list, IEqualityComparer<T> comparer, out T commonValue)
        {
            return list.AllEqual(x => x, comparer, out commonValue);
        }

        /// <summary>
        /// Determines whether all the elements of the source sequence all have the same value when projected using the specified selector,
        /// as determined using equality in the default comparer.
        /// This method enumerates the entire source sequence, and is O(<paramref name="list"/>.Count)
        /// </summary>
        /// <param name="commonValue">
        /// When the method returns true, the commonValue parameter will contain the common value of the members of the source sequence.
        /// When the method returns false the commonValue parameter will be the default(T).
        /// </param>
        public static bool AllEqual<T>(this IEnumerable<T> list, out T commonValue)
        {
            return list.AllEqual(x => x, EqualityComparer<T>.Default, out commonValue);
        }

        /// <summary>
        /// Determines whether all the elements of the source sequence all have the same value when projected using the specified selector,
        /// as determined using equality in the default comparer.
        /// This method enumerates the entire source sequence, and may be O(<paramref name="list"/>.Count)
        /// </summary>
        public static bool AllEqual<T>(this IEnumerable<T> thisCollection)
        {
            T unused;
            return thisCollection.AllEqual(out unused);
        }

        /// <summary>
        /// Returns the set difference of two collections, using the supplied comparison lambda.
        /// </summary>
        /// <param name="listA">A collection to search through.</param>
        /// <param name="listB">If the lambda evalutes true for any item in this collection, it will not be returned.</param>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> listA, IEnumerable<T> listB,
            Func<T, T, bool> lambda)
        {
            return listA.Except(listB, new LambdaEqualityComparer<T>(lambda));
        }

        /// <summary>
        /// Returns the set difference of two collections.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> collection, T item)
        {
            // Enumerable.Except is a set difference: every occurrence of item is removed, and the
            // remaining items are also de-duplicated.
            return collection.Except(new[] {item});
        }

        public static bool SequenceEqual<T>(this IEnumerable<T> listA, IEnumerable<T> listB, Func<T, T, bool> lambda)
        {
            return listA.SequenceEqual(listB, new LambdaEqualityComparer<T>(lambda));
        }

        public static IReadOnlyList<T> ToReadonlyList<T>(this IEnumerable<T> collection)
        {
            // The list is a snapshot taken now, so later changes to the source are not reflected.
            return collection.ToList().AsReadOnly();
        }

        public static IEnumerable<TResult> ZipMany<T, TResult>(this IEnumerable<T> collection,
            Func<T, IEnumerable<TResult>> selector)
        {
            // Results are interleaved round-robin: for [1, 2] and [x] the output is 1, x, 2. The
            // enumerators are created on the first MoveNext of the result.
            var listOfResultEnumerators = collection.Select(item => selector(item).GetEnumerator()).ToList();
            var itemsRemaining = true;
            while (itemsRemaining)
            {
                // The loop stops after a full pass in which no enumerator produced an item.
                itemsRemaining = false;
                foreach (var enumerator in listOfResultEnumerators)
                {
                    if (enumerator.MoveNext())
                    {
                        itemsRemaining = true;
                        yield return enumerator.Current;
                    }
                }
            }
        }

        /// <summary>
        /// Repeatedly applies func on obj, for each time returning an IEnumerable
        /// containing each of func's intermediate results, until the stopCondition is
        /// satisfied.
        /// </summary>
        public static IEnumerable<T> Unfold<T>(this T obj, Func<T, T> func, Func<T, bool> stopCondition)
        {
            // The starting value is yielded if it does not already meet stopCondition. The value
            // that meets it is never yielded. With obj 1, x => x * 2 and stop x > 5, the output is
            // 1, 2, 4.
            while (!stopCondition(obj))
            {
                yield return obj;
                obj = func(obj);
            }
        }
    }
}
