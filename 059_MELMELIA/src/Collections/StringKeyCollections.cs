using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using MELMELIA.Common;
using ProtoBuf;

namespace MELMELIA.Collections
{
    /// <summary>
    /// Items keyed by their <see cref="IHasKey.Key"/>; derived collections change how keys compare
    /// by overriding <see cref="ConvertKey"/>, which is applied to stored and looked-up keys alike.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
    public class StringKeyCollection<T> : KeyedCollection<string, T> where T : IHasKey
    {
        public StringKeyCollection()
        {
            SelectKey = item => ConvertKey(item.Key);
        }

        public StringKeyCollection(IEnumerable<T> items)
            : this()
        {
            AddRange(items);
        }

        /// <summary>Keys are compared with the given comparer (for example ignoring case).</summary>
        public StringKeyCollection(IEqualityComparer<string> keyComparer)
            : base(keyComparer)
        {
            SelectKey = item => ConvertKey(item.Key);
        }

        protected virtual string ConvertKey(string key) => key;

        public override T this[string key] => base[ConvertKey(key)];

        public override bool ContainsKey(string key) => base.ContainsKey(ConvertKey(key));

        public override bool RemoveKey(string key) => base.RemoveKey(ConvertKey(key));

        public override bool TryGetValue(string key, out T value) => base.TryGetValue(ConvertKey(key), out value);

        /// <summary>A live read-only view that looks keys up the way this collection does.</summary>
        public new ReadOnlyStringKeyCollection<T> AsReadOnly() => new ReadOnlyStringKeyCollection<T>(this, ConvertKey);
        /// <summary>Equal when both hold equal items in the same order (derived collections compare their own state on top).</summary>
        public override bool Equals(object obj) =>
            obj is StringKeyCollection<T> other && Count == other.Count && System.Linq.Enumerable.SequenceEqual(this, other);

        public override int GetHashCode() => Count;

        /// <summary>Equal when both hold the same keys and the items under each key match by the comparer.</summary>
        public bool Equals(StringKeyCollection<T> other, IEqualityComparer<T> comparer)
        {
            if (other == null || Count != other.Count)
                return false;
            foreach (T item in this)
            {
                if (!other.TryGetValue(item.Key, out T otherItem) || !comparer.Equals(item, otherItem))
                    return false;
            }
            return true;
        }
    }

    /// <summary>A list in insertion order whose items can also be found by key.</summary>
    public class StringKeyList<T> : IList<T> where T : IHasKey
    {
        private readonly List<T> m_items = new List<T>();
        private readonly Dictionary<string, T> m_byKey;

        public StringKeyList() : this((IEqualityComparer<string>)null)
        {
        }

        /// <summary>A list of the given items, in their order.</summary>
        public StringKeyList(IEnumerable<T> items) : this((IEqualityComparer<string>)null)
        {
            foreach (var item in items)
                Add(item);
        }

        /// <summary>Keys are compared with the given comparer (for example ignoring case).</summary>
        public StringKeyList(IEqualityComparer<string> keyComparer)
        {
            m_byKey = new Dictionary<string, T>(keyComparer ?? EqualityComparer<string>.Default);
        }

        /// <summary>Puts the items in a new order: item i of the result is the item now at indices[i].</summary>
        public void ReOrder(IList<int> indices)
        {
            if (indices.Count != m_items.Count || indices.Distinct().Count() != m_items.Count || indices.Any(i => i < 0 || i >= m_items.Count))
                throw new ArgumentException("The indices must name every item once.", nameof(indices));
            var reordered = indices.Select(i => m_items[i]).ToList();
            m_items.Clear();
            m_items.AddRange(reordered);
        }

        public T this[int index]
        {
            get => m_items[index];
            set
            {
                m_byKey.Remove(m_items[index].Key);
                m_items[index] = value;
                m_byKey[value.Key] = value;
            }
        }

        public T this[string key] => m_byKey.TryGetValue(key, out var item) ? item : default;

        public int Count => m_items.Count;

        public bool IsReadOnly => false;

        public bool ContainsKey(string key) => m_byKey.ContainsKey(key);

        public bool Contains(string key) => m_byKey.ContainsKey(key);

        /// <summary>The position of the item with the key, or -1.</summary>
        public int FindIndex(string key) => key != null && m_byKey.TryGetValue(key, out var item) ? m_items.IndexOf(item) : -1;

        /// <summary>A live read-only view of the list.</summary>
        public ReadOnlyStringKeyList<T> AsReadOnly() => new ReadOnlyStringKeyList<T>(this);

        public void Add(T item)
        {
            m_byKey.Add(item.Key, item);
            m_items.Add(item);
        }

        public void Insert(int index, T item)
        {
            m_byKey.Add(item.Key, item);
            m_items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            m_byKey.Remove(item.Key);
            return m_items.Remove(item);
        }

        public void RemoveAt(int index) => Remove(m_items[index]);

        public void Clear()
        {
            m_items.Clear();
            m_byKey.Clear();
        }

        public bool Contains(T item) => m_items.Contains(item);

        public int IndexOf(T item) => m_items.IndexOf(item);

        public void CopyTo(T[] array, int arrayIndex) => m_items.CopyTo(array, arrayIndex);

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Read-only keyed view of a dictionary (see <see cref="DictionaryProperty{TKey,TValue}"/>).</summary>
    public class ReadonlyDictionaryProperty<TKey, TValue> : IEnumerable<TValue> where TValue : class
    {
        private readonly Dictionary<TKey, TValue> m_dictionary;

        public ReadonlyDictionaryProperty(Dictionary<TKey, TValue> dictionary)
        {
            m_dictionary = dictionary;
        }

        /// <summary>The value for the key, or null.</summary>
        public TValue this[TKey key] => m_dictionary.TryGetValue(key, out var value) ? value : null;

        public int Count => m_dictionary.Count;

        public IEnumerable<TKey> Keys => m_dictionary.Keys;

        public bool ContainsKey(TKey key) => m_dictionary.ContainsKey(key);

        public IEnumerator<TValue> GetEnumerator() => m_dictionary.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
