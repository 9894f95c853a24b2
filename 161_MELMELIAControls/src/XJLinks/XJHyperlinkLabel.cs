using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls.XJLinks
{
    /// <summary>
    /// Handles link labels. This control handles double-clicking in the same way that we have
    /// agreed to display it.
    /// </summary>
    public class XJHyperlinkLabel : LinkLabel
    {
        private readonly LabelDoubleClickHandler m_clickHandler = new LabelDoubleClickHandler();

        protected override void WndProc(ref Message m)
        {
            // Messages consumed by the double-click handler never reach the default LinkLabel
            // processing.
            if (!m_clickHandler.HandleMessage(m))
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Exposed version of the IButtonControl.PerformClick method.
        /// </summary>
        public void PerformClick()
        {
            ((IButtonControl)this).PerformClick();
        }

        /// <summary>
        /// Wraps the protected PointInLink so callers can hit-test a point in client coordinates.
        /// </summary>
        public Link GetLinkAtPoint(Point point)
        {
            return base.PointInLink(point.X, point.Y);
        }
    }
}
