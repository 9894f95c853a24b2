using System;
using System.Collections.Generic;
using System.Threading;
using MELMELIA.Common;

namespace MELMELIA.Runtime.IO
{
    /// <summary>
    /// Keyboard input fed from the user interface (or automation) into a running test: keys put in
    /// with Input are read in order with GetKey, which waits for a key until cancelled.
    /// </summary>
    public sealed class PipeKeyboardSource : IKeyboardSource, IDisposable
    {
        private readonly Queue<int> m_keys = new Queue<int>();
        private bool m_cancelled;
        private bool m_disposed;

        public bool Available
        {
            get { lock (m_keys) return m_keys.Count > 0; }
        }

        /// <summary>Waits for the next key; -1 when cancelled or disposed.</summary>
        public int GetKey()
        {
            lock (m_keys)
            {
                while (m_keys.Count == 0)
                {
                    if (m_cancelled || m_disposed)
                        return -1;
                    Monitor.Wait(m_keys);
                }
                return m_keys.Dequeue();
            }
        }

        /// <summary>The next key without taking it; -1 when none.</summary>
        public int PeekKey()
        {
            lock (m_keys)
                return m_keys.Count > 0 ? m_keys.Peek() : -1;
        }

        public void Clear()
        {
            lock (m_keys)
                m_keys.Clear();
        }

        public void Cancel()
        {
            lock (m_keys)
            {
                m_cancelled = true;
                Monitor.PulseAll(m_keys);
            }
        }

        public void ClearCancellation()
        {
            lock (m_keys)
                m_cancelled = false;
        }

        public void Input(char ch) => Put(ch);

        public void Input(byte ch) => Put(ch);

        public void Input(string text)
        {
            foreach (char ch in text ?? string.Empty)
                Put(ch);
        }

        private void Put(int key)
        {
            lock (m_keys)
            {
                if (m_disposed)
                    throw new ObjectDisposedException(nameof(PipeKeyboardSource));
                m_keys.Enqueue(key);
                Monitor.PulseAll(m_keys);
            }
        }

        public void Dispose()
        {
            lock (m_keys)
            {
                m_disposed = true;
                Monitor.PulseAll(m_keys);
            }
        }
    }
}
