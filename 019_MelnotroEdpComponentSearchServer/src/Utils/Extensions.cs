using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
    /// <summary>
    ///     Helper extension methods class.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        ///     Converts a task's result to a base type, passing on faults and cancellation.
        /// </summary>
        public static Task<TResult> CastResult<TSource, TResult>(this Task<TSource> task)
            where TSource : TResult
        {
            // The wrapper task mirrors the source task: exactly one of the three continuations
            // runs, chosen by the source's final state.
            TaskCompletionSource<TResult> tcs = new TaskCompletionSource<TResult>();

            task.ContinueWith(t => tcs.SetResult(t.Result), TaskContinuationOptions.OnlyOnRanToCompletion);
            // Inner exceptions are passed on as they are, so awaiting callers see the original
            // exception rather than a nested AggregateException.
            task.ContinueWith(t => tcs.SetException(t.Exception.InnerExceptions), TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(t => tcs.SetCanceled(), TaskContinuationOptions.OnlyOnCanceled);

            return tcs.Task;
        }

        /// <summary>
        /// Copy of ToDictionary method from Linq but skips duplicated key values instead of throwing an Exception.
        /// Don't try doing this at home.
        /// </summary>
        /// <typeparam name="TItem">Enumeration type.</typeparam>
        /// <typeparam name="TKey">Dictionary key type.</typeparam>
        /// <typeparam name="TValue">Dictionary value type.</typeparam>
        /// <param name="source">Enumeration.</param>
        /// <param name="keyFunction">Function that transforms item to key.</param>
        /// <param name="valueFunction">Function that transforms item to value.</param>
        /// <param name="keyComparer">Key comparer.</param>
        /// <returns>Newly created dictionary based on enumerator.</returns>
        public static IDictionary<TKey, TValue> ToDictionarySkipDuplicates<TItem, TKey, TValue>(
            this IEnumerable<TItem> source,
            Func<TItem, TKey> keyFunction,
            Func<TItem, TValue> valueFunction,
            IEqualityComparer<TKey> keyComparer)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // The comparer decides what counts as a duplicate, for example an ordinal ignore-case
            // comparer treats "R1" and "r1" as one key.
            Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(keyComparer);

            foreach (TItem item in source)
            {
                var key = keyFunction(item);
                // The first item with a key wins; later duplicates are skipped and their value
                // function is never called.
                if (dictionary.ContainsKey(key))
                {
                    continue;
                }

                var value = valueFunction(item);
                dictionary.Add(key, value);
            }
            return dictionary;
        }

        /// <summary>
        /// Copy of ToDictionary method from Linq but skips duplicated key values instead of throwing an Exception.
        /// Don't try doing this at home.
        /// </summary>
        /// <typeparam name="TItem">Enumeration type.</typeparam>
        /// <typeparam name="TKey">Dictionary key type.</typeparam>
        /// <typeparam name="TValue">Dictionary value type.</typeparam>
        /// <param name="source">Enumeration.</param>
        /// <param name="keyFunction">Function that transforms item to key.</param>
        /// <param name="valueFunction">Function that transforms item to value.</param>
        /// <returns>Newly created dictionary based on enumerator.</returns>
        public static IDictionary<TKey, TValue> ToDictionarySkipDuplicates<TItem, TKey, TValue>(
            this IEnumerable<TItem> source,
            Func<TItem, TKey> keyFunction,
            Func<TItem, TValue> valueFunction)
        {
            // Uses the default equality comparer for the key type.
            return ToDictionarySkipDuplicates(source, keyFunction, valueFunction, EqualityComparer<TKey>.Default);
        }
    }
}
