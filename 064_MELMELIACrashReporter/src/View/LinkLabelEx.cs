/*
 * Makes LinkLabel's protected PointInLink hit test public, returning the link at a given
 * client-area point.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.CrashReporter.View
{
    class LinkLabelEx : LinkLabel
    {
        public LinkLabelEx()
            : base()
        {
        }

        public LinkLabel.Link GetLinkAtPoint(Point point)
        {
            return PointInLink(point.X, point.Y);
        }
    }
}
