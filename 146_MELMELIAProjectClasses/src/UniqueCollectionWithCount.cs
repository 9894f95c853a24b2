using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Each item once, with how many times it was added; an item stays until it has been removed
    /// as often as it was added.
    /// </summary>
    public class UniqueCollectionWithCount<T> : IEnumerable<T>
    {
        private readonly Dictionary<T, int> m_counts = new Dictionary<T, int>();

        public int Count => m_counts.Count;

        public void Add(T item)
        {
            m_counts.TryGetValue(item, out int count);
            m_counts[item] = count + 1;
        }

        /// <summary>Adds the items of another collection with their counts.</summary>
        public void AddRange(UniqueCollectionWithCount<T> other)
        {
            foreach (var pair in other.m_counts)
            {
                m_counts.TryGetValue(pair.Key, out int count);
                m_counts[pair.Key] = count + pair.Value;
            }
        }

        /// <summary>Returns true when the last reference to the item went.</summary>
        public bool Remove(T item)
        {
            if (!m_counts.TryGetValue(item, out int count))
                return false;
            if (count > 1)
            {
                m_counts[item] = count - 1;
                return false;
            }
            m_counts.Remove(item);
            return true;
        }

        public bool Contains(T item) => m_counts.ContainsKey(item);

        public IEnumerator<T> GetEnumerator() => m_counts.Keys.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
