using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LibraryMigrator.Engine.Helpers
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Split collection of VT into chunks with collections of same type by chunk size.
        /// </summary>
        /// <typeparam name="T">VT of items in collection</typeparam>
        /// <param name="source">Collection which should be splitted</param>
        /// <param name="chunkSize">Chunk size</param>
        /// <returns>Chunks</returns>
        public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> source, int chunkSize)
        {
            if (source == null)
            {
                // A null source is reported as out of range rather than as a null argument.
                throw new ArgumentOutOfRangeException(nameof(source));
            }

            if (chunkSize <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(chunkSize));
            }

            // The source is re-enumerated from the start on every pass, so a lazy or one-shot
            // source is evaluated once per chunk and costs quadratic time on long inputs.
            while (source.Any())
            {
                // Each chunk is itself lazy and only evaluates when the caller enumerates it.
                yield return source.Take(chunkSize);
                source = source.Skip(chunkSize);
            }
        }

        /// <summary>
        /// Aggregate asynchronously collection of VT.
        /// </summary>
        /// <typeparam name="TSource">VT of items in collection</typeparam>
        /// <typeparam name="TAccumulate">VT of object which will be accumulated</typeparam>
        /// <param name="source">Collection which should be aggregated</param>
        /// <param name="seed">Starter seed</param>
        /// <param name="func">Running func</param>
        /// <returns>Aggregated value</returns>
        public static async Task<TAccumulate> AggregateAsync<TSource, TAccumulate>(this IEnumerable<TSource> source, TAccumulate seed, Func<TAccumulate, TSource, Task<TAccumulate>> func)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }

            var result = seed;

            // Items are awaited one at a time in order, never concurrently, so each call sees the
            // accumulator from the previous one.
            foreach (var item in source)
            {
                result = await func(result, item);
            }

            return result;
        }
    }
}
