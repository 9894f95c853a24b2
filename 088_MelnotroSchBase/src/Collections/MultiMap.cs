/*
 * Groups several values under each key by keeping one list per key in a dictionary. Add and
 * AddRange append to that list, creating it on first use, and Remove deletes the key once its list
 * becomes empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Base.Collections
{
    public class MultiMap<TKey, T>
    {
        /// <summary>
        /// Keys map to their value lists, so Count and Keys count keys, not values. AddRange with
        /// an empty sequence can leave a key mapped to an empty list.
        /// </summary>
        private readonly Dictionary<TKey, List<T>> map;

        public MultiMap()
        {
            map = new Dictionary<TKey, List<T>>();
        }

        public MultiMap(IEqualityComparer<TKey> comparer)
        {
            map = new Dictionary<TKey, List<T>>(comparer);
        }

        /// <summary>
        /// Uses the source's comparer and copies every list, so later adds or removes on either map
        /// leave the other map's lists unchanged.
        /// </summary>
        public MultiMap(MultiMap<TKey, T> multiMap)
        {
            map = new Dictionary<TKey, List<T>>(multiMap.map.Comparer);
            Copy(multiMap);
        }

        public void Add(TKey key, T value)
        {
            if (map.TryGetValue(key, out List<T> list))
            {
                list.Add(value);
            }
            else
            {
                map[key] = new List<T> { value };
            }
        }

        public void AddRange(TKey key, IEnumerable<T> values)
        {
            if (!map.TryGetValue(key, out List<T> list))
            {
                map[key] = list = new List<T>();
            }

            list.AddRange(values);
        }

        public IEnumerable<TKey> Keys => map.Keys;

        /// <summary>
        /// Hands out the live list, and a missing key throws KeyNotFoundException, unlike
        /// TryGetValue.
        /// </summary>
        public IReadOnlyList<T> this[TKey key] => map[key];

        public int Count => map.Count;

        public bool Remove(TKey key, T value)
        {
            if (!map.TryGetValue(key, out List<T> list))
            {
                return false;
            }

            // List.Remove drops only the first equal item, so a value added twice needs two calls
            // before the key can disappear.
            var removedCount = list.Remove(value);

            if (list.Count == 0)
            {
                map.Remove(key);
            }

            return removedCount;
        }

        public bool Contains(TKey key)
        {
            return map.ContainsKey(key);
        }

        public bool ContainsValue(TKey key, T value)
        {
            return map.TryGetValue(key, out List<T> list) && list.Contains(value);
        }

        public bool TryGetValue(TKey key, out IReadOnlyList<T> values)
        {
            var res = map.TryGetValue(key, out List<T> valuesList);
            values = valuesList;

            return res;
        }

        private void Copy(MultiMap<TKey, T> multiMap)
        {
            foreach (var kvp in multiMap.map)
            {
                map[kvp.Key] = new List<T>(kvp.Value);
            }
        }
    }
}
