using System.Collections.Generic;

namespace MELMELIA.Collections
{
    /// <summary>
    /// A queue with two sides: items are added to the pending side, and taken from the other side,
    /// which is refilled from the pending side (a switch) whenever it runs empty. Thread safe.
    /// </summary>
    public class DoubleQueue<T>
    {
        private readonly object m_lock = new object();
        private Queue<T> m_pending = new Queue<T>();
        private Queue<T> m_taking = new Queue<T>();

        /// <summary>Items on the pending side.</summary>
        public int Count
        {
            get { lock (m_lock) return m_pending.Count; }
        }

        public void Enqueue(T item)
        {
            lock (m_lock)
            {
                m_pending.Enqueue(item);
                OnEnqueue(item);
            }
        }

        /// <summary>The next item, or default(T) when both sides are empty.</summary>
        public T TryDequeue()
        {
            lock (m_lock)
            {
                if (m_taking.Count == 0 && m_pending.Count > 0)
                {
                    var emptied = m_taking;
                    m_taking = m_pending;
                    m_pending = emptied;
                    OnSwitch();
                }

                return m_taking.Count > 0 ? m_taking.Dequeue() : default(T);
            }
        }

        public void Clear()
        {
            lock (m_lock)
            {
                m_pending.Clear();
                m_taking.Clear();
            }
        }

        protected virtual void OnEnqueue(T item)
        {
        }

        protected virtual void OnSwitch()
        {
        }
    }
}
