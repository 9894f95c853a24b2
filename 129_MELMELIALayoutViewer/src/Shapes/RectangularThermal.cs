/*
 * Chooses and runs the geometry factory for rectangular thermal pads. RectangularThermal picks a
 * factory subclass from the symbol's type. For the open corners type it also switches the shape to
 * an unfilled outline, stroked at the symbol's line width with a style from StrokeStyleFactory.
 * The abstract RectangularThermalFactory holds the shared factory, centre and symbol. Its
 * GetGapAngles gives subclasses one angle per spoke, snapped to 45 degree steps.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using System.Collections.Generic;
using Feature = MELMELIA.Odb.Features.Feature;
using Layer = MELMELIA.Odb.Layer;
using OdbSymbols = MELMELIA.Odb.Features;
using Pad = MELMELIA.Odb.Features.Pad;
using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class RectangularThermal : Shape
    {
        public RectangularThermal(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var odbSymbol = pad.Symbol as OdbSymbols.RectangleThermalSymbol;

            RectangularThermalFactory factory;
            switch (odbSymbol.Type)
            {
                case OdbSymbols.RectangleThermalSymbol.SymbolType.Normal:
                    factory = new RectangularThermalNormalFactory(d2dFactory, odbSymbol, Centre);
                    break;
                case OdbSymbols.RectangleThermalSymbol.SymbolType.OpenCorners:
                    factory = new RectangularThermalOpenCornersFactory(d2dFactory, odbSymbol, Centre);

                    // Open corners type can just be rendered as a normal rectangle with a stroke.
                    Width = odbSymbol.LineWidth;
                    Fill = false;
                    (StrokeStyle, _) = StrokeStyleFactory.GetLineStyle(odbSymbol);
                    break;
                default:
                    factory = null;
                    break;
            }

            using (var geom = factory.GetGeometry())
            {
                Geometry = Shape.Transform(d2dFactory, geom, pad.Orientation, Centre);
            }
        }
    }

    internal abstract class RectangularThermalFactory : GeometryFactory
    {
        protected Factory m_d2dFactory;
        protected Vector2 m_centre;
        protected OdbSymbols.RectangleThermalSymbol m_symbol;
        protected List<float> m_gapAngles;

        public RectangularThermalFactory(Factory d2dFactory, OdbSymbols.ISymbol symbol, Vector2 centre) : base(d2dFactory)
        {
            m_d2dFactory = d2dFactory;
            m_centre = centre;
            m_symbol = symbol as OdbSymbols.RectangleThermalSymbol;
        }

        public abstract Geometry GetGeometry();

        protected List<float> GetGapAngles()
        {
            var result = new List<float>();

            // C#'s % keeps the sign, so a negative GapAngle can give negative angles; -30 degrees
            // rounds to -45 degrees.
            float angle = MathUtil.DegreesToRadians(m_symbol.GapAngle);
            float spokeSegmentRatio = (float)(2 * Math.PI / m_symbol.SpokeCount);
            // A SpokeCount of 0 skips the loop and returns an empty list.
            for (int i = 0; i < m_symbol.SpokeCount; i++)
            {
                // Each angle is rounded to the nearest multiple of pi/4 and wrapped into one turn.
                // GapAngle 30 with 4 spokes turns 30, 120, 210 and 300 degrees into 45, 135, 225
                // and 315. Math.Round sends halves to the even neighbour, so 22.5 degrees becomes
                // 0. A single spoke at 350 degrees rounds to 360 and wraps to 0.
                float computedAngle = (float)((Math.Round(((angle + i * spokeSegmentRatio) / (Math.PI / 4))) * (Math.PI / 4)) % (2 * Math.PI));
                result.Add(computedAngle);
            }

            return result;
        }
    }
}
