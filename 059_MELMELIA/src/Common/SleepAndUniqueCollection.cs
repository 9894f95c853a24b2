using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace MELMELIA.Common
{
    /// <summary>
    /// A collection that keeps each item once, in the order the items were first added.
    /// </summary>
    public class UniqueCollection<T> : IEnumerable<T>
    {
        private readonly List<T> m_items = new List<T>();
        private readonly HashSet<T> m_set = new HashSet<T>();

        public UniqueCollection()
        {
        }

        public UniqueCollection(IEnumerable<T> items)
        {
            foreach (T item in items)
                Add(item);
        }

        public int Count => m_items.Count;

        /// <summary>Adds the item unless it is already held; true if it was added.</summary>
        public bool Add(T item)
        {
            if (!m_set.Add(item))
                return false;
            m_items.Add(item);
            return true;
        }

        public bool Contains(T item) => m_set.Contains(item);

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Sleeps for a time finer than the scheduler's tick: the bulk of the time is waited on the
    /// cancellation token and the last part is spun on a stopwatch.
    /// </summary>
    public static class HighResolutionSleep
    {
        private static readonly TimeSpan SpinPart = TimeSpan.FromMilliseconds(20);

        /// <summary>Throws OperationCanceledException if the token is cancelled while sleeping.</summary>
        public static void Sleep(TimeSpan time, CancellationToken cancellation)
        {
            var watch = Stopwatch.StartNew();
            TimeSpan coarse = time - SpinPart;
            if (coarse > TimeSpan.Zero)
                cancellation.WaitHandle.WaitOne(coarse);
            cancellation.ThrowIfCancellationRequested();
            while (watch.Elapsed < time)
            {
                cancellation.ThrowIfCancellationRequested();
                Thread.SpinWait(100);
            }
        }
    }
}
