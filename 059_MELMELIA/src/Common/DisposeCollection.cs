using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    /// <summary>
    /// Owns disposables and disposes them in reverse order of adding, once.
    /// </summary>
    public sealed class DisposeCollection : IDisposable
    {
        private readonly List<IDisposable> m_items = new List<IDisposable>();
        private bool m_isDisposed;

        /// <summary>
        /// Takes ownership of <paramref name="item"/> and hands it back; null is ignored.
        /// </summary>
        public T Add<T>(T item) where T : IDisposable
        {
            if (item != null)
            {
                m_items.Add(item);
            }
            return item;
        }

        public void Add(params IDisposable[] items) => AddRange(items);

        public void AddRange(IEnumerable<IDisposable> items)
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    m_items.Add(item);
                }
            }
        }

        /// <summary>
        /// Gives back ownership of <paramref name="item"/> without disposing it.
        /// </summary>
        public bool Remove(IDisposable item) => m_items.Remove(item);

        public void Dispose()
        {
            if (m_isDisposed)
            {
                return;
            }
            m_isDisposed = true;
            for (int i = m_items.Count - 1; i >= 0; i--)
            {
                m_items[i].Dispose();
            }
            m_items.Clear();
        }
    }
}
