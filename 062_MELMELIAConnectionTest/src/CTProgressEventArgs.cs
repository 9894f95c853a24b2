/*
 * Event data that carries a progress percentage to handlers of a progress event.
 */
using System;

namespace MELMELIA.ConnectionTest
{
    public class CTProgressEventArgs : EventArgs
    {
         public CTProgressEventArgs(int progress)
        {
            m_progress = progress;
        }

        public int Progress
        {
            get
            {
                // The stored value is clamped to 0..100 each time it is read, and the raw value is
                // kept: -5 reads as 0, 130 reads as 100 and 42 stays 42.
                var progress = m_progress;
                if (progress < 0)
                {
                    return 0;
                }
                else
                {
                    return progress > 100 ? 100 : progress;
                }
            }
        }

        /// <summary>
        /// This field stores any progress that was reported.
        /// </summary>
        private readonly int m_progress;
    }
}
