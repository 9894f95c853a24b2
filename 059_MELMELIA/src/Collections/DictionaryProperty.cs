/*
 * Exposes a caller's dictionary by key for reading and writing, and enumerates only its values; it
 * keeps that same dictionary, so changes on either side show on the other.
 */
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.Collections
{
    public class DictionaryProperty<TKey, TValue> : IEnumerable<TValue>
        where TValue : class
    {
        public TValue this[TKey key]
        {
            get
            {
                // A missing key gives null instead of throwing, because TryGetValue leaves value
                // at its default.
                m_dictionary.TryGetValue(key, out TValue value);
                return value;
            }
            set
            {
                m_dictionary[key] = value;
            }
        }

        public DictionaryProperty(Dictionary<TKey, TValue> dictionary)
        {
            m_dictionary = dictionary;
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            return m_dictionary.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private readonly Dictionary<TKey, TValue> m_dictionary;
    }
}
