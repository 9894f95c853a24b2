/*
 * Keeps a FIFO of in-flight ioctls and drains it at checkpoints by waiting on the entry at its
 * head each time. In playback mode the drain follows recorded completions instead, and an entry is
 * dequeued only when its Index matches the recorded one. Entries can be reused through a standby
 * list, which GetQueuedIoctl pops before it creates a new one. m_queue is also the monitor held
 * around each queue walk here.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.FileDebug;

namespace MELMELIA.Hwif.XJLink1
{
    internal partial class IoctlQueue
    {
        private readonly Queue<QueuedIoctl> m_queue;
        private readonly List<QueuedIoctl> m_standby;
        private uint m_ioctlIdx;
        private IIoctlIoProvider m_io;
        private const int m_maxQueueLength = 2;

        public static int MaxQueueLength
        {
            get { return m_maxQueueLength; }
        }

        public IoctlQueue(IIoctlIoProvider ioProvider)
        {
            m_queue = new Queue<QueuedIoctl>();
            m_standby = new List<QueuedIoctl>();
            m_io = ioProvider;
        }

        /// <summary>
        /// Returns only once the queue is empty, because the loop tests Count again after each
        /// wait. With raiseErrors false, a HardwareException for one entry is swallowed and the
        /// drain goes on. In Record mode the end of the drain is recorded while the lock is still
        /// held.
        /// </summary>
        public void Checkpoint([MarshalAs(UnmanagedType.U1)] bool raiseErrors)
        {
            if (FileDebugSystem.CurrentMode == FDMode.Playback)
                CheckpointPlayback(raiseErrors);
            else
            {
                lock (m_queue)
                {
                    while (m_queue.Count > 0)
                    {
                        try
                        {
                            WaitForFirstIoctl();
                        }
                        catch (HardwareException)
                        {
                            if (raiseErrors)
                                throw;
                        }
                    }
                    if (FileDebugSystem.CurrentMode == FDMode.Record)
                        RecPlay.RecordIoctlDequeueFinish();
                }
            }
        }

        private void CheckpointPlayback([MarshalAs(UnmanagedType.U1)] bool raiseErrors)
        {
            while (RecPlay.PlaybackIsIoctlComplete() != 0)
            {
                uint completedIoctlIdx = RecPlay.PlaybackIoctlDequeue();
                int retriesLeft = 0;
                bool released = false;
                // Monitor is used by hand instead of lock so the lock can be dropped while waiting
                // for the recorded ioctl to reach the head. released tells the finally block
                // whether this thread still holds the lock, because a throw right after Exit must
                // not exit a second time.
                Monitor.Enter(m_queue);
                try
                {
                    while (m_queue.Peek().Index != completedIoctlIdx)
                    {
                        Monitor.Exit(m_queue);
                        released = true;
                        RecPlay.PlaybackIoctlDequeueWait();
                        ++retriesLeft;
                        // Counts the waits: the eleventh wait raises the count to 11 and throws,
                        // so a head that never matches ends playback instead of hanging.
                        if (retriesLeft > 10)
                            throw new HardwareException("Playback appears to be deadlocked.");
                        Monitor.Enter(m_queue);
                        released = false;
                    }
                    // A HardwareException from Complete is swallowed unless raiseErrors is set,
                    // and the outer loop then moves to the next recorded completion.
                    try
                    {
                        QueuedIoctl oldest = m_queue.Dequeue();
                        Complete(oldest);
                    }
                    catch (HardwareException)
                    {
                        if (raiseErrors)
                            throw;
                    }
                }
                finally
                {
                    if (!released)
                        Monitor.Exit(m_queue);
                }
            }
        }

        private uint CalculateTimeout()
        {
            Frequency tapFrequency = m_io.TckFrequency;
            uint tckHz = tapFrequency.ToHz();
            // Uses integer arithmetic. At 10 MHz, 10000000 / 100000 = 100, 10000 / 101 = 99, and
            // adding 2000 gives 2099. Any rate below 100 kHz gives 10000 / 1 + 2000 = 12000, the
            // largest result.
            return 10000 / (tckHz / 100000 + 1) + 2000;
        }

        private QueuedIoctl GetQueuedIoctl()
        {
            QueuedIoctl ioctl;
            // Takes the entry added to standby most recently, so the list works as a stack; a new
            // QueuedIoctl is built only when the list is empty.
            if (m_standby.Count == 0)
                ioctl = new QueuedIoctl();
            else
            {
                int last = m_standby.Count - 1;
                ioctl = m_standby[last];
                m_standby.RemoveAt(last);
            }
            return ioctl;
        }
    }
}
