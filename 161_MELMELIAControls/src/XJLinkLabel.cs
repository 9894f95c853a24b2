using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary> Wraps link label to avoid double click issues due to windows
    /// message handling issue.
    /// http://www.vbforums.com/showthread.php?579030-Double-Clicking-LinkLabel-Forces-Execution-Twice-amp-LinkLabelLinkClickedEventArgs-QUESTION
    /// </summary>
    public class XJLinkLabel : LinkLabel
    {
        /// <summary>
        /// Decides which window messages are dropped so that a double click does not fire the link
        /// twice.
        /// </summary>
        private readonly LabelDoubleClickHandler m_clickHandler = new LabelDoubleClickHandler();

        protected override void WndProc(ref Message m)
        {
            // Ignore the message if it is one we are no longer interested in.
            if (m_clickHandler.HandleMessage(m))
            {
                return;
            }

            // Call the base class
            base.WndProc(ref m);
        }

        /// <summary> Exposes the link label's PerformClick() so the link can be clicked programmatically.</summary>
        public void PerformClick()
        {
            ((IButtonControl)this).PerformClick();
        }

        /// <summary> Public method to be able to get link at point. </summary>
        /// <param name="point">A position.</param>
        /// <returns>Returns link at position.</returns>
        public Link GetLinkAtPoint(Point point)
        {
            // PointInLink takes client coordinates.
            return PointInLink(point.X, point.Y);
        }
    }
}
