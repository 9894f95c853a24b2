using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.Collections
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Wraps a <see cref="Dictionary{TKey,TValue}"/> with a <see cref="ReadonlyDictionaryProperty{TKey,TValue}"/>
        /// </summary>
        public static ReadonlyDictionaryProperty<TKey, TValue> ToReadonlyProperty<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
            where TValue: class
        {
            return new ReadonlyDictionaryProperty<TKey, TValue>(dictionary);
        }

        /// <summary>
        /// Wraps a <see cref="Dictionary{TKey,TValue}"/> with a <see cref="DictionaryProperty{TKey,TValue}"/>
        /// </summary>
        public static DictionaryProperty<TKey, TValue> ToProperty<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
            where TValue : class
        {
            return new DictionaryProperty<TKey, TValue>(dictionary);
        }

        /// <summary>
        /// Gets the value associated with the specified key, or calls the valueFunction to create
        /// a new value, adds that to the dictionary, and returns the value
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="valueFunction">Function to generate a new value for the given key.  Will
        /// only be invoked if the dictionary does not already contain the key.</param>
        /// <returns>The value for the specified key</returns>
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFunction)
        {
            Guard.AgainstNull(dictionary, nameof(dictionary));
            Guard.AgainstNull(valueFunction, nameof(valueFunction));

            // A null key is rejected up front, so it fails with this message before any lookup is
            // tried.
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key), "Key cannot be null");
            }

            TValue value;
            if (dictionary.TryGetValue(key, out value))
            {
                return value;
            }

            // The factory runs only on a miss. If it throws, nothing is added. If it adds the same
            // key itself, the Add below throws because the key already exists.
            value = valueFunction(key);
            dictionary.Add(key, value);
            return value;
        }

        /// <summary>
        /// If the dictionary contains the key, returns false. Otherwise, adds the key with the
        /// given value and returns true
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        /// <returns>True if the key/value pair was added, false if the dictionary already
        /// contained the key</returns>
        public static bool TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            Guard.AgainstNull(dictionary, nameof(dictionary));

            // A null key is rejected here, before any lookup, with a clear message.
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key), "Key cannot be null");
            }

            TValue foundValue;
            // Only whether the key is present matters. An existing entry keeps its old value and
            // the new value is dropped.
            if (dictionary.TryGetValue(key, out foundValue))
            {
                return false;
            }

            dictionary.Add(key, value);
            return true;
        }
    }
}
