/*
 * A tool strip with square-cornered professional rendering, registered for item stretching.
 * SuspendLayout pauses the stretcher once and counts nesting. The ResumeLayout that brings the
 * count to zero restores the stretcher, which re-stretches the items if the strip is visible.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    public class XJToolStrip : ClickThruToolStrip
    {
        private int m_suspendCount;
        private IDisposable m_suspendedStretcher;

        public XJToolStrip()
        {
            Renderer = new ToolStripProfessionalRenderer {RoundedEdges = false};
            this.Invalidate();
            ToolStripItemStretcher.RegisterToolStrip(this);
        }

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
            // Base layout resumes first, so the stretch triggered by disposing the pause measures
            // the updated layout.
            base.ResumeLayout(performLayout);
            if (Interlocked.Decrement(ref m_suspendCount) == 0)
            {
                m_suspendedStretcher?.Dispose();
                m_suspendedStretcher = null;
            }
        }
    }
}
