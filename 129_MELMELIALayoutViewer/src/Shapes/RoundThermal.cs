/*
 * Builds a round thermal as unfilled arcs stroked along the middle of the ring, one arc between
 * each pair of spoke gaps. The stroke width is the ring thickness, and the line ends come out
 * rounded or square through StrokeStyleFactory.GetLineStyle. Each arc starts just short of the
 * current gap angle, steps back one spoke pitch and ends just past the next gap. This leaves the
 * spoke gaps empty.
 */
using SharpDX;
using SharpDX.Direct2D1;
using System;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundThermal : Shape
    {
        public RoundThermal(Factory d2dfactory, StrokeStyleFactory strokeStyleFactory,
            Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as RoundThermalSymbol;

            Fill = false;
            // For example, outer diameter 30 and inner diameter 20 give a stroke width of 5.
            Width = (symbol.OuterDiameter - symbol.InnerDiameter) / 2.0f;

            ISymbol lineTerminateSymbol;

            if (symbol.LineEndType == RoundThermalSymbol.Type.Rounded)
            {
                lineTerminateSymbol = new EllipseSymbol(Width);
            }
            else
            {
                lineTerminateSymbol = new RectangleSymbol(Width);
            }

            (StrokeStyle strokeStyle, float lineWidth) = StrokeStyleFactory.GetLineStyle(lineTerminateSymbol);

            StrokeStyle = strokeStyle;
            var path = new PathGeometry(d2dfactory);
            var sink = path.Open();

            // This is the ring's centre-line radius; with the example above it is 10 + 2.5 = 12.5.
            var radius = symbol.InnerDiameter / 2.0f + Width / 2.0f;
            var angle = MathUtil.DegreesToRadians(symbol.GapAngle);
            // Half-gap angle on the mid-circle; Asin throws no exception but gives NaN when
            // SpokeGap exceeds the diameter.
            var gap = Math.Asin(symbol.SpokeGap / 2.0f / radius);

            // The loop body runs only for a positive SpokeCount, so the division inside it never
            // sees zero.
            for (int spokeNumber = 0; spokeNumber < symbol.SpokeCount; spokeNumber++)
            {
                var x = (float)(Math.Cos(angle - gap) * radius);
                var y = (float)(Math.Sin(angle - gap) * radius);
                var point = Centre + new Vector2(x, y);

                // The figures are hollow because this shape is stroked only, as Fill is false.
                sink.BeginFigure(point, FigureBegin.Hollow);
                // ArcSize.Small takes the shorter way round between the two endpoints.
                var arc = new ArcSegment()
                {
                    ArcSize = ArcSize.Small,
                    Size = new Size2F(radius, radius),
                };

                // Integer division gives the spoke pitch in whole degrees; for example, 4 spokes
                // step back 90°.
                angle -= MathUtil.DegreesToRadians((360 / symbol.SpokeCount));
                x = (float)(Math.Cos(angle + gap) * radius);
                y = (float)(Math.Sin(angle + gap) * radius);
                arc.Point = Centre + new Vector2(x, y);

                sink.AddArc(arc);
                sink.EndFigure(FigureEnd.Open);
            }

            sink.Close();
            Geometry = path;
        }
    }
}
