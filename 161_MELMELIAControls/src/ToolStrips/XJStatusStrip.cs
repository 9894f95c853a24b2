/*
 * A status strip whose item stretching pauses while layout is suspended. Nested suspends are
 * counted, and stretching resumes only when the count returns to zero; after two SuspendLayout
 * calls, only the second ResumeLayout restores it.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    public class XJStatusStrip : StatusStrip
    {
        private int m_suspendCount;
        private IDisposable m_suspendedStretcher;

        public XJStatusStrip()
        {
            ToolStripItemStretcher.RegisterToolStrip(this);
        }

        /// <summary>
        /// Hides rather than overrides, so calls made through a base-class reference skip the
        /// stretcher pause.
        /// </summary>
        public new void SuspendLayout()
        {
            if (m_suspendedStretcher == null)
            {
                m_suspendedStretcher = ToolStripItemStretcher.Suspend(this);
            }

            Interlocked.Increment(ref m_suspendCount);
            base.SuspendLayout();
        }

        public new void ResumeLayout()
        {
            ResumeLayout(true);
        }

        public new void ResumeLayout(bool performLayout)
        {
            base.ResumeLayout(performLayout);
            if (Interlocked.Decrement(ref m_suspendCount) == 0)
            {
                m_suspendedStretcher?.Dispose();
                m_suspendedStretcher = null;
            }
        }
    }
}
