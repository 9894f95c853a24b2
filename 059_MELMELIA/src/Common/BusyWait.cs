/*
 * Blocks the calling thread for a given time by spinning on a stopwatch instead of sleeping, so
 * the thread keeps a CPU busy throughout.
 */
using System;
using System.Diagnostics;

namespace MELMELIA.Common
{
    public class BusyWait
    {
        private Stopwatch m_stopwatch;

        public BusyWait()
        {
            m_stopwatch = new Stopwatch();
        }

        public void Wait(TimeSpan timeout)
        {
            m_stopwatch.Restart();
            // A zero or negative timeout exits at once, because Elapsed restarts from zero.
            while (m_stopwatch.Elapsed < timeout)
            {
                // Wait...
            }

            m_stopwatch.Stop();
        }
    }
}
