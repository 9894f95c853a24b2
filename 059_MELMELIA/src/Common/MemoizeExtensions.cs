using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    public static class MemoizeExtensions
    {
        /// <summary>
        /// Creates a memoized version of a function.
        /// </summary>
        /// <remarks>
        /// The function will only ever be called once with a given input. Subsequent calls
        /// will return the memoized value from the first invocation.
        /// </remarks>
        public static Func<T, R> Memoize<T, R>(this Func<T, R> function)
        {
            // The cache is a plain Dictionary captured by the returned delegate, so it grows
            // without bound and is not synchronised for concurrent callers. A null argument makes
            // TryGetValue throw. An exception from the function leaves nothing cached, so the next
            // call retries.
            var lookup = new Dictionary<T, R>();

            return (value) =>
            {
                if (lookup.TryGetValue(value, out R existingValue))
                {
                    return existingValue;
                }

                var newValue = function(value);
                lookup[value] = newValue;
                return newValue;
            };
        }

        public static Func<T, R> Memoize<T, R>(this Func<T, R> function, IEqualityComparer<T> comparer)
        {
            // The comparer decides which inputs share a cached result, for example
            // case-insensitive keys for strings.
            var lookup = new Dictionary<T, R>(comparer);

            return (value) =>
            {
                if (lookup.TryGetValue(value, out R existingValue))
                {
                    return existingValue;
                }

                var newValue = function(value);
                lookup[value] = newValue;
                return newValue;
            };
        }
    }
}
