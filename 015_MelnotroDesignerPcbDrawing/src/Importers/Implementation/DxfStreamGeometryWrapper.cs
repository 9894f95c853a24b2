/*
 * Collects path geometry (lines, circular arcs and ellipses) in untransformed source coordinates
 * and turns it into DXF entities when Draw is called. The owning context transforms points, sizes
 * and angles and appends each entity. BeginFigure starts a figure and closes the previous one when
 * it was marked closed; LineTo and ArcTo add segments from the current point, and AddEllipse
 * records whole ellipses. Draw closes the last figure and emits everything collected with one
 * color and thickness, and nothing is drawn as a filled area.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.PcbDrawing.Contracts;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using LineStyle = Melnotro.Designer.PcbDrawing.Contracts.LineStyle;
using FillStyle = Melnotro.Designer.PcbDrawing.Contracts.FillStyle;

namespace Melnotro.Designer.PcbDrawing.Importers.Implementation
{
    public struct LineInfo
    {
        public Point P1;
        public Point P2;

        public LineInfo(Point p1, Point p2)
        {
            P1 = p1;
            P2 = p2;
        }
    }

    /// <summary>
    /// Angles are radians around Center in source coordinates; IsLarge keeps ArcTo's large-arc flag
    /// so DrawArcs can pick the matching side.
    /// </summary>
    public struct ArcInfo
    {
        public Point Center;
        public double Angle1;
        public double Angle2;
        public double Radius;
        public bool IsLarge;

        public ArcInfo(Point center, double angle1, double angle2, double radius, bool isLarge)
        {
            Angle1 = angle1;
            Angle2 = angle2;
            Center = center;
            Radius = radius;
            IsLarge = isLarge;
        }
    }

    /// <summary>
    /// Radius holds the semi-axes along X and Y.
    /// </summary>
    public struct EllipseInfo
    {
        public Point Center;
        public Size Radius;
        public bool IsFilled;

        public EllipseInfo(Point center, Size radius, bool isFilled)
        {
            Center = center;
            Radius = radius;
            IsFilled = isFilled;
        }
    }

    public class DxfStreamGeometryWrapper : StreamGeometryWrapper
    {
        private const double Epsilon = 1e-5;
        private DxfDrawingContextWrapper wrapper;
        /// <summary>
        /// isClosed marks whether the current figure should get a closing line; start is the
        /// figure's first point and current the pen position.
        /// </summary>
        bool isClosed;
        Point current = new Point(0, 0);
        Point start = new Point(0, 0);

        List<LineInfo> lines = new List<LineInfo>();
        List<ArcInfo> arcs = new List<ArcInfo>();
        List<EllipseInfo> ellipses = new List<EllipseInfo>();

        public DxfStreamGeometryWrapper(DxfDrawingContextWrapper wrapper)
        {
            this.wrapper = wrapper;
        }

        /// <summary>
        /// The closing line is added only when the pen is more than Epsilon away from the start, so
        /// a figure that already ends at its start gets no zero-length segment.
        /// </summary>
        private void Close()
        {
            if (isClosed == true)
            {
                if ((start - current).Length > Epsilon)
                {
                    LineTo(start, true, true);
                    isClosed = false;
                }
            }
        }
        /// <summary>
        /// The previous figure is closed before start is replaced, so its closing line returns to
        /// its own start; isFilled is not used.
        /// </summary>
        public override void BeginFigure(Point startPoint, bool isFilled, bool isClosed)
        {
            Close();
            start = startPoint;
            current = startPoint;
            this.isClosed = isClosed;
        }

        public override void LineTo(Point point, bool isStroked, bool isSmoothJoin)
        {
            lines.Add(new LineInfo(current, point));
            current = point;
        }

        /// <summary>
        /// Brings an angle into [0, 2π] by whole turns; for example, -π/2 becomes 3π/2.
        /// </summary>
        private double NormalizeAngle(double angle)
        {
            var result = angle;
            while (result < 0) result += Math.PI * 2;
            while (result > Math.PI * 2) result -= Math.PI * 2;
            return result;
        }

        /// <summary>
        /// The center lies on the perpendicular through the chord midpoint, at distance l = sqrt(r²
        /// - (chord/2)²), on the side chosen by isLargeArc. For example, st (0, 0), en (2, 0) and
        /// radius √2 give v = (1, 0), an = π/2, l = 1 and center (1, 1), so angle1 = -3π/4 and
        /// angle2 = -π/4.
        /// </summary>
        public override void ArcTo(Point point, double radius, bool isLargeArc, SweepDirection sweepDirection, bool isSmoothJoin)
        {
            // Counterclockwise arcs are stored with their endpoints swapped, so the center
            // computation handles a single sweep direction.
            Point st, en;
            if (sweepDirection == SweepDirection.Clockwise)
            {
                st = current;
                en = point;
            }
            else
            {
                st = point;
                en = current;
            }
            var v = (en - st)/2;
            var an = Math.Atan2(en.Y - st.Y, en.X - st.X);
            int sign = isLargeArc ? -1 : 1;
            an = an + Math.PI/2*sign;
            var l = Math.Sqrt(radius*radius - v.LengthSquared);
            var cn = new Point(st.X + l * Math.Cos(an), st.Y + l * Math.Sin(an)) + v;
            var angle1 = Math.Atan2(st.Y - cn.Y, st.X - cn.X);
            var angle2 = Math.Atan2(en.Y - cn.Y, en.X - cn.X);
            arcs.Add(new ArcInfo(cn, angle1, angle2, radius, isLargeArc));
            // The pen moves to the target point whichever order st and en were stored in.
            current = point;
        }

        public override void AddEllipse(Point center, Size radius, bool isFilled)
        {
            ellipses.Add(new EllipseInfo(center, radius, isFilled));
        }

        /// <summary>
        /// Each stored segment is transformed now, with the context's transform stack as it is at
        /// Draw time.
        /// </summary>
        private void DrawLines(Teigha.Colors.Color color, double thickness)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                var dbObject = new Line(wrapper.TransformPoint(lines[i].P1), wrapper.TransformPoint(lines[i].P2));
                dbObject.Thickness = wrapper.TransformSize(thickness);
                dbObject.Color = color;
                wrapper.AddDBObject(dbObject);
            }
        }

        /// <summary>
        /// DXF arcs run counterclockwise from start to end. After transforming, the arc from a1 to
        /// a2 is kept when whether its span exceeds π matches IsLarge; otherwise the angles are
        /// swapped to take the other side. For example, a1 = 0, a2 = π/2 and a small arc give a
        /// span of π/2, so Arc(0, π/2) is created.
        /// </summary>
        private void DrawArcs(Teigha.Colors.Color color, double thickness)
        {
            for (int i = 0; i < arcs.Count; i++)
            {
                var center = wrapper.TransformPoint(arcs[i].Center);
                var a1 = wrapper.TransformAngle(arcs[i].Angle1);
                var a2 = wrapper.TransformAngle(arcs[i].Angle2);
                Arc dbObject;
                if (NormalizeAngle(a2 - a1) > Math.PI ^ arcs[i].IsLarge)
                {
                    dbObject = new Arc(center, wrapper.TransformSize(arcs[i].Radius), a2, a1);
                }
                else
                {
                    dbObject = new Arc(center, wrapper.TransformSize(arcs[i].Radius), a1, a2);
                }
                dbObject.Center = center;
                dbObject.Thickness = wrapper.TransformSize(thickness);
                dbObject.Color = color;
                wrapper.AddDBObject(dbObject);
            }
        }

        /// <summary>
        /// The major axis lies along X or Y, whichever radius is larger, and is scaled to output
        /// size, while the ratio is minor over major in source units. Radii (4, 2) give a major
        /// axis of (TransformSize(4), 0) and ratio 0.5, and equal radii take the Y branch with
        /// ratio 1.
        /// </summary>
        private void DrawEllipses(Teigha.Colors.Color color, double thickness)
        {
            var axis = new Vector3d(0, 0, 1);
            for (int i = 0; i < ellipses.Count; i++)
            {
                var ell = ellipses[i];
                double major_x, major_y, ratio;
                if (ell.Radius.Width > ell.Radius.Height)
                {
                    major_x = wrapper.TransformSize(ell.Radius.Width);
                    major_y = 0;
                    ratio = ell.Radius.Height / ell.Radius.Width;
                }
                else
                {
                    major_x = 0;
                    major_y = wrapper.TransformSize(ell.Radius.Height);
                    ratio = ell.Radius.Width / ell.Radius.Height;
                }

                var majorAxis = new Vector3d(major_x, major_y, 0);
                var dbObject = new Ellipse(wrapper.TransformPoint(ell.Center), axis, majorAxis, ratio, 0, Math.PI * 2);
                dbObject.Color = color;
                wrapper.AddDBObject(dbObject);
            }
        }

        /// <summary>
        /// Closes the last figure first, then emits every collected shape in the line color, or the
        /// fill color when there is no line style, at the line thickness, defaulting to 1.
        /// </summary>
        public override void Draw(LineStyle lineStyle, FillStyle fillStyle)
        {
            Close();
            if (lineStyle == null && fillStyle == null) return;
            var color = Teigha.Colors.Color.FromColor((lineStyle?.Color ?? fillStyle.Color).ToDrawingColor());
            double linewidth = lineStyle?.Thickness ?? 1;
            DrawLines(color, linewidth);
            DrawArcs(color, linewidth);
            DrawEllipses(color, linewidth);
        }
    }
}
