/*
 * Draws a trace layer with one edge shaped as a profile of one to four trapezoid traces,
 * optionally flanked by coplanar side pieces. The profile is laid out in unit coordinates and then
 * scaled to Width and Height. BottomOrientation decides whether the profile forms the top line,
 * with the traces' narrow side up, or the bottom line, flipped vertically; the other edge is the
 * base class's flat line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.TraceLineImages
{
    internal class TLTraceLayerDrawing : TLLayerDrawing
    {
        private bool isCoplanar;
        private int traceCount;
        private bool bottomOrientation;

        public TLTraceLayerDrawing()
        {
            traceCount = 1;
            FillColor = Colors.Orange;
        }

        public bool IsCoplanar
        {
            get { return isCoplanar; }
            set
            {
                if (isCoplanar != value)
                {
                    isCoplanar = value;
                    ResetDrawing();
                }
            }
        }

        public int TraceCount
        {
            get { return traceCount; }
            set
            {
                if (traceCount != value)
                {
                    // Values are clamped to 1..4, so 0 becomes 1 and 7 becomes 4.
                    traceCount = Math.Min(4, Math.Max(1, value));
                    ResetDrawing();
                }
            }
        }

        public bool BottomOrientation
        {
            get { return bottomOrientation; }
            set
            {
                if (bottomOrientation != value)
                {
                    bottomOrientation = value;
                    ResetDrawing();
                }
            }
        }

        protected override List<Point> GetTopLine()
        {
            if (bottomOrientation)
            {
                return base.GetTopLine();
            }

            return GetProfile();
        }

        protected override List<Point> GetBottomLine()
        {
            if (bottomOrientation)
            {
                return GetProfile();
            }

            return base.GetBottomLine();
        }

        private List<Point> GetProfile()
        {
            const double traceWidthPercent = 0.18;
            const double baseWidthPercent = 0.09;
            const double etchFactorPercent = 0.18;
            const double freeWidthPercent = 0.12;
            var profileWidth = 1.00;
            
            if (IsCoplanar)
            {
                // Coplanar side pieces take 0.18 on each side, leaving 0.64 of the width for
                // traces and gaps.
                profileWidth -= etchFactorPercent * 2;
            }

            // Equal gaps around the traces; for two non-coplanar traces (1 - 0.36) / 3 ≈ 0.213.
            // Traces that do not fit are narrowed so the gaps stay open; four coplanar traces get
            // 0.64 / 5 = 0.128 each with gaps of 0.0256.
            var traceWidth = traceCount * traceWidthPercent < profileWidth ? traceWidthPercent : profileWidth / (traceCount + 1);
            // baseWidth is the narrow side and is always half the trace width: 0.09 for 0.18, or
            // 0.064 for 0.128.
            var baseWidth = baseWidthPercent * traceWidth / traceWidthPercent;
            var distanceToCenter = (profileWidth - traceCount * traceWidth) / (traceCount + 1);
            var points = new List<Point>();

            if (IsCoplanar)
            {
                // The left coplanar side piece is flat at Y=0 out to 0.12, then slopes to Y=1 at
                // 0.18, where the trace region starts.
                points.Add(new Point(0, 0));
                points.Add(new Point(freeWidthPercent, 0));
                points.Add(new Point(etchFactorPercent, 1));
            }
            else
            {
                points.Add(new Point(0, 1));
            }

            // Each trace is up to 0.18 wide at Y=1 and narrows to a top half that width at Y=0,
            // with equal slopes on each side.
            for (var i = 0; i < traceCount; i++)
            {
                // Each step starts from the previous point's X, so the first trace begins one gap
                // after 0, or after 0.18 in the coplanar case.
                points.Add(new Point(points.Last().X + distanceToCenter, 1));
                points.Add(new Point(points.Last().X + (traceWidth - baseWidth) / 2, 0));
                points.Add(new Point(points.Last().X + baseWidth, 0));
                points.Add(new Point(points.Last().X + (traceWidth - baseWidth) / 2, 1));
            }

            if (IsCoplanar)
            {
                // Mirror of the left side piece, ending at X=1.
                points.Add(new Point(1 - etchFactorPercent, 1));
                points.Add(new Point(1 - freeWidthPercent, 0));
                points.Add(new Point(1, 0));
            }
            else
            {
                points.Add(new Point(1, 1));
            }

            points = points
                .Select(p =>
                {
                    p.X = p.X * Width;
                    // Point is a struct, so p here is a copy that is changed and returned. Y=0
                    // maps to 0 and Y=1 to Height, or the reverse when BottomOrientation is set;
                    // with Height 10 and bottom orientation, a point at Y=1 lands at 0.
                    p.Y = bottomOrientation ? p.Y * -Height + Height : p.Y * Height;
                    return p;
                })
                .ToList();
            return points;
        }
    }
}
