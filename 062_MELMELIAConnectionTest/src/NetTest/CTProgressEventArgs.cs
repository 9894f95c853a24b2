/*
 * Event arguments that carry a progress value, stored exactly as given and clamped only when read
 * back.
 */
using System;

namespace MELMELIA.ConnectionTest.NetTest
{
    public class CTProgressEventArgs : EventArgs
    {
        private readonly int m_progress;

        /// <summary>
        /// Clamps to the range 0 to 100 on each read, so -5 reads as 0, 150 as 100, and 42 stays
        /// 42.
        /// </summary>
        public int Progress { get { return m_progress < 0 ? 0 : m_progress > 100 ? 100 : m_progress; } }

        public CTProgressEventArgs(int progress)
        {
            m_progress = progress;
        }
    }

}
