using System;
using System.Collections.Generic;

namespace MELMELIA.Odb
{
    /// <summary>
    /// List like collection class with fast random access for objects using index values
    /// up to the size of the collection.
    /// </summary>
    /// <typeparam name="T">Type of objects to store.</typeparam>
    public class SparseIntKeyCollection<T> : IIntKeyCollection<T>
    {
        // Size represents the size of items in the collection. Items can be non-contiguous
        // but should not reference indexes above the collection size.
        private readonly Dictionary<int, T> m_values;
        /// <summary>
        /// One past the highest index ever set; it never shrinks, so Count includes gaps.
        /// </summary>
        private int m_nextIndex;

        public T this[int index]
        {
            get
            {
                // Reads at or past Count, and gaps below it, both give the default value rather
                // than throwing.
                if (index >= m_nextIndex)
                {
                    return default(T);
                }

                return m_values.TryGetValue(index, out var value) ? value : default(T);
            }

            set
            {
                m_values[index] = value;
                // Setting index 9 on an empty collection makes Count 10, with indexes 0 to 8
                // reading as default.
                m_nextIndex = Math.Max(index + 1, m_nextIndex);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparseIntKeyCollection{T}"/> class.
        /// </summary>
        public SparseIntKeyCollection()
            : this(16)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparseIntKeyCollection{T}"/> class.
        /// </summary>
        /// <param name="initialCapacity">The number of items to initialise the collection with.</param>
        public SparseIntKeyCollection(int initialCapacity)
        {
            m_values = new Dictionary<int, T>(initialCapacity);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparseIntKeyCollection{T}" /> class.
        /// </summary>
        /// <param name="other">The collection to copy.</param>
        public SparseIntKeyCollection(IReadOnlyIntKeyCollection<T> other)
            : this(other.Count)
        {
            for (int i = 0; i < other.Count; i++)
            {
                var item = other[i];
                // Null items are not copied, so they stay gaps; Count then ends after the last
                // non-null item.
                if (item != null)
                {
                    this[i] = item;
                }
            }
        }

        /// <summary>
        /// Gets the size of the collection.
        /// Note that certain values in this range may be null.
        /// </summary>
        public int Count => m_nextIndex;

        /// <summary>
        /// Gets or sets the capacity.
        /// </summary>
        public int Capacity { get => m_values.Count; set { } }

        /// <summary>
        /// Adds the specified item. index will be set to the collection size.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(T item)
        {
            this[m_nextIndex] = item;
        }

        /// <summary>
        /// Finds the index of an item.
        /// </summary>
        /// <param name="item">The item.</param>
        public int IndexOf(T item)
        {
            var comparer = EqualityComparer<T>.Default;
            // Dictionary key order is not index order, so with duplicates this may not return the
            // lowest index.
            foreach (var index in m_values.Keys)
            {
                if (comparer.Equals(m_values[index], item))
                {
                    return index;
                }
            }

            return -1;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Yields Count items in index order, including defaults for gaps.
            for (int i = 0; i < m_nextIndex; i++)
            {
                yield return m_values.TryGetValue(i, out var item) ? item : default(T);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
