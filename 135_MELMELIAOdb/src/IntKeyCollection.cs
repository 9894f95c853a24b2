using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Items looked up by their number in the file; numbers past the end, and gaps, read as the
    /// default value.
    /// </summary>
    public interface IReadOnlyIntKeyCollection<T> : IReadOnlyList<T>
    {
        int IndexOf(T item);
    }

    public interface IIntKeyCollection<T> : IReadOnlyIntKeyCollection<T>
    {
        new T this[int index] { get; set; }

        int Capacity { get; set; }

        void Add(T item);
    }

    /// <summary>
    /// List like collection class with fast random access for objects numbered from zero.
    /// </summary>
    public class IntKeyCollection<T> : IIntKeyCollection<T>
    {
        private readonly List<T> m_items;

        public IntKeyCollection()
        {
            m_items = new List<T>();
        }

        public IntKeyCollection(int initialCapacity)
        {
            m_items = new List<T>(initialCapacity);
        }

        public T this[int index]
        {
            get => index >= 0 && index < m_items.Count ? m_items[index] : default(T);
            set
            {
                while (m_items.Count <= index)
                {
                    m_items.Add(default(T));
                }
                m_items[index] = value;
            }
        }

        public int Count => m_items.Count;

        public int Capacity
        {
            get => m_items.Capacity;
            set
            {
                if (value >= m_items.Count)
                {
                    m_items.Capacity = value;
                }
            }
        }

        public void Add(T item) => m_items.Add(item);

        public int IndexOf(T item) => m_items.IndexOf(item);

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
