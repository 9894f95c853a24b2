using System;
using System.Collections;
using System.Collections.Generic;

namespace Melnotro.Data.Dimensional.Collections
{
    /// <summary>
    /// An ordered collection of items, each found by a key taken from the item.
    /// </summary>
    [Serializable]
    public class KeyedItemCollection<TKey, TValue> : IReadOnlyCollection<TValue>
    {
        private readonly Func<TValue, TKey> keySelector;
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
        private readonly List<TValue> items = new List<TValue>();

        public KeyedItemCollection(Func<TValue, TKey> keySelector)
        {
            this.keySelector = keySelector;
        }

        public IReadOnlyDictionary<TKey, TValue> Dictionary => dictionary;

        public int Count => items.Count;

        /// <summary>Adds an item; throws when an item with the same key is there.</summary>
        public void Add(TValue item)
        {
            dictionary.Add(keySelector(item), item);
            items.Add(item);
        }

        public void AddOrReplace(TValue item)
        {
            RemoveByKey(keySelector(item));
            Add(item);
        }

        public bool RemoveByKey(TKey key)
        {
            if (!dictionary.TryGetValue(key, out var item))
                return false;
            dictionary.Remove(key);
            items.Remove(item);
            return true;
        }

        public bool ContainsKey(TKey key) => dictionary.ContainsKey(key);

        public bool TryGetByKey(TKey key, out TValue item) => dictionary.TryGetValue(key, out item);

        public void Clear()
        {
            dictionary.Clear();
            items.Clear();
        }

        public IEnumerator<TValue> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
