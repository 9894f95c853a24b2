/*
 * Caches parsed format settings by their source string, tagging each entry with a rising insertion
 * counter. When the count reaches the limit, the oldest entries by insertion order are dropped in
 * one batch.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Runtime.Output
{
    public class OutputFormatCache
    {
        public void Add(String key, OutputFormatSettings format)
        {
            // Dictionary.Add throws if the key is already present.
            m_cache.Add(key, new CacheEntry(format, m_counter++));
            // Reaching 50 entries sorts them by index and removes the 15 oldest, leaving 35. Get
            // never renews an index, so eviction follows insertion order only.
            if (m_cache.Count >= MaxEntries)
            {
                var list = new List<KeyValuePair<String, CacheEntry>>(m_cache);
                list.Sort(CompareEntriesByIndex);

                for (int i = 0; i < PurgeCount; i++)
                {
                    m_cache.Remove(list[i].Key);
                }
            }
        }

        public OutputFormatSettings Get(String key)
        {
            CacheEntry existing;
            if (m_cache.TryGetValue(key, out existing))
            {
                return existing.Format;
            }
            return null;
        }

        public void Clear()
        {
            m_cache.Clear();
        }

        private static int CompareEntriesByIndex(KeyValuePair<String, CacheEntry> a, KeyValuePair<String, CacheEntry> b)
        {
            // Ascending by Index, so the earliest added entries come first in the sorted list.
            return a.Value.Index - b.Value.Index;
        }

        private Dictionary<String, CacheEntry> m_cache = new Dictionary<string, CacheEntry>(MaxEntries);
        private int m_counter = 0;

        private const int MaxEntries = 50;
        private const int PurgeCount = 15;

        private struct CacheEntry
        {
            public readonly int Index;
            public readonly OutputFormatSettings Format;

            public CacheEntry(OutputFormatSettings format, int index)
            {
                Format = format;
                Index = index;
            }
        }
    }
}
