/*
 * Draws a net link between components as a horizontal line with a raised arc in its middle. It
 * occupies a fixed 60 by 50 box and passes an empty name to the base. Visit sends the shape to the
 * Connection visitor if one is set, else to the base dispatch.
 */
using System.Drawing;

using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Explorer
{
    /// <summary> This shape represents a simple net connection between two components. </summary>
    internal class ConnectionShape : NetShape
    {
        protected override Rectangle ElementBox
        {
            get
            {
                return new Rectangle(XPos, 40, 60, 50);
            }
        }

        public ConnectionShape(int index, int offset, NetDescriptor net)
            : base(index, offset, net, "")
        {
            ZOrder = ExplorerShapeZOrder.Net;
        }

        public override void DrawShape(Graphics gr, int x)
        {
            // y 65 is the vertical middle of the element box, which runs from y 40 to 90.
            PointF start = new PointF(XPos + x, 65);
            PointF p1 = new PointF(XPos + x + 15 + 1, 65);
            PointF p2 = new PointF(XPos + x + 60 - 15 - 1, 65);
            PointF end = new PointF(XPos + x + 60, 65);

            float arcStart = 0f;
            // Sweeping -180 degrees from 0 draws only the upper half of the ellipse, a hump above
            // the line.
            float arcSweep = -180f;

            // The ellipse spans x+15 to x+45 and y 53 to 78. The straight segments end at 16 and
            // 44, one pixel inside the arc's ends, so the pieces meet.
            Rectangle arcRect = new Rectangle(XPos + (15) + x, (65) - 12, 30, 25);

            gr.DrawLine(PenToUse, start, p1);
            gr.DrawArc(PenToUse, arcRect, arcStart, arcSweep);
            gr.DrawLine(PenToUse, p2, end);
        }

        protected override void Visit(ShapeVisitors visitors)
        {
            if (visitors.Connection != null)
            {
                visitors.Connection(this);
            }
            else
            {
                base.Visit(visitors);
            }
        }

        protected override T Visit<T>(ShapeVisitors<T> visitors)
        {
            if (visitors.Connection != null)
            {
                return visitors.Connection(this);
            }
            else
            {
                return base.Visit(visitors);
            }
        }
    }
}
