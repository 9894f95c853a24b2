/*
 * Gives ConcurrentDictionary an Add that throws like Dictionary.Add instead of returning false: a
 * null key throws ArgumentNullException, and a key already present throws ArgumentException.
 */
using System;
using System.Collections.Concurrent;

namespace MELMELIA.Collections
{
    public static class ConcurrentDictionaryExtensions
    {
        public static void Add<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> concurrentDictionary, TKey key, TValue value)
        {
            // Checked first so that a null key fails with its own exception before TryAdd is
            // reached.
            if (key == null)
                throw new ArgumentNullException(nameof(key), "The dictionary key cannot be null.");
            if (!concurrentDictionary.TryAdd(key, value))
                throw new ArgumentException("The specified key already exists in the ConcurrentDictionary.", nameof(key));
        }
    }
}
