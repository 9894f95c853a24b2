/*
 * Draws a rectangular thermal with open corners as eight separate open line figures along the
 * centre line of the ring. FillPointArray first places eight points, one every 45° around the ring
 * starting at the right-edge midpoint. GetGeometry joins each point to the next, and AdjustPoint
 * pulls an endpoint back by a gap offset when IsGap finds a spoke at that point's angle. IsGap
 * reads m_gapAngles, so GetGeometry must set it from GetGapAngles before any AdjustPoint call.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System;
using System.Collections.Generic;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RectangularThermalOpenCornersFactory : RectangularThermalFactory
    {
        /// <summary>
        /// Index k sits at k × 45° as IsGap measures it: 0 is the right midpoint, 2 the +Y
        /// midpoint, 4 the left midpoint and 6 the −Y midpoint. The odd indices are the corners.
        /// The array is refilled on every GetGeometry call.
        /// </summary>
        private Vector2[] m_points = new Vector2[8];

        public RectangularThermalOpenCornersFactory(Factory d2dFactory, RectangleThermalSymbol symbol,
            Vector2 centre) : base(d2dFactory, symbol, centre)
        { }

        public override Geometry GetGeometry()
        {
            FillPointArray();

            // At a corner without a spoke, this half line width along Y carries a vertical
            // segment's end out to the symbol's outer edge.
            Vector2 noGap = new Vector2(0.0f, m_symbol.LineWidth / 2.0f);

            m_gapAngles = GetGapAngles();

            Vector2 gap1 = new Vector2(0.0f, m_symbol.SpokeGap / 2.0f);
            Vector2 gap2 = new Vector2(m_symbol.SpokeGap / 2.0f, 0);
            // For example, SpokeGap 10 gives about 7.07. Half the line width is then added to this
            // in gap3 and gap4, the offsets used at corners.
            float outerSpokeGap = m_symbol.SpokeGap / (float)Math.Sqrt(2);
            Vector2 gap3 = new Vector2(0.0f, outerSpokeGap + m_symbol.LineWidth / 2.0f);
            Vector2 gap4 = new Vector2(outerSpokeGap + m_symbol.LineWidth / 2.0f, 0);

            var segmentsList = new List<(Vector2, Vector2)>(8);

            // Each segment joins consecutive points, and each offset's sign points back into the
            // segment, so a spoke shortens the line at that end. For example, segment 0 starts at
            // the right midpoint, raised by half the gap if a spoke sits at 0°. It ends at the
            // corner, lowered by gap3 if a spoke is there, otherwise raised by half the line
            // width.
            segmentsList.Add((AdjustPoint(0, gap1), AdjustPoint(1, -gap3, noGap)));
            segmentsList.Add((AdjustPoint(1, -gap4), AdjustPoint(2, gap2)));
            segmentsList.Add((AdjustPoint(2, -gap2), AdjustPoint(3, gap4)));
            segmentsList.Add((AdjustPoint(3, -gap3, noGap), AdjustPoint(4, gap1)));
            segmentsList.Add((AdjustPoint(4, -gap1), AdjustPoint(5, gap3, -noGap)));
            segmentsList.Add((AdjustPoint(5, gap4), AdjustPoint(6, -gap2)));
            segmentsList.Add((AdjustPoint(6, gap2), AdjustPoint(7, -gap4)));
            segmentsList.Add((AdjustPoint(7, gap3, -noGap), AdjustPoint(0, -gap1)));

            return GetOpenCornerGeometry(segmentsList);
        }

        private PathGeometry GetOpenCornerGeometry(List<(Vector2, Vector2)> segments)
        {
            var pathGeometry = new PathGeometry(m_d2dFactory);
            // Every segment is its own open figure, so no two lines are joined into one outline.
            var openCornersSink = pathGeometry.Open();
            foreach (var segment in segments)
            {
                openCornersSink.BeginFigure(segment.Item1, FigureBegin.Filled);
                openCornersSink.AddLine(segment.Item2);
                openCornersSink.EndFigure(FigureEnd.Open);
            }

            openCornersSink.Close();

            return pathGeometry;
        }

        private void FillPointArray()
        {
            // These points lie on the ring's centre line. For example, a 40×20 symbol with line
            // width 4 gives halfWidth 18 and halfHeight 8.
            var halfWidth = (m_symbol.Size.Width / 2.0f) - (m_symbol.LineWidth / 2.0f);
            var halfHeight = (m_symbol.Size.Height / 2.0f) - (m_symbol.LineWidth / 2.0f);

            m_points[0] = new Vector2(m_centre.X + (halfWidth), m_centre.Y);
            m_points[1] = new Vector2(m_centre.X + (halfWidth), m_centre.Y + halfHeight);
            m_points[2] = new Vector2(m_centre.X, m_centre.Y + halfHeight);
            m_points[3] = new Vector2(m_centre.X - (halfWidth), m_centre.Y + halfHeight);
            m_points[4] = new Vector2(m_centre.X - (halfWidth), m_centre.Y);
            m_points[5] = new Vector2(m_centre.X - (halfWidth), m_centre.Y - halfHeight);
            m_points[6] = new Vector2(m_centre.X, m_centre.Y - halfHeight);
            m_points[7] = new Vector2(m_centre.X + (halfWidth), m_centre.Y - halfHeight);
        }

        /// <summary>
        /// With no spoke at this index the point is left unchanged. The three-argument form below
        /// applies noGap instead and is used at the corners.
        /// </summary>
        private Vector2 AdjustPoint(int index, Vector2 gap)
        {
            if (IsGap(index))
            {
                return m_points[index] + gap;
            }

            return m_points[index];
        }

        private Vector2 AdjustPoint(int index, Vector2 gap, Vector2 noGap)
        {
            if (!IsGap(index))
            {
                return m_points[index] + noGap;
            }

            return m_points[index] + gap;
        }

        private bool IsGap(float gapNo)
        {
            // Index k maps to k·π/4, so 2 gives π/2. Only gap angles within 0.01 radians of 0 to
            // 7π/4 can match; the same direction written as, say, −π/2 will not.
            float angle = (float)Math.PI * (gapNo / 4.0f);

            foreach (float gapAngle in m_gapAngles)
            {
                if (Math.Abs(gapAngle - angle) < .01)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
