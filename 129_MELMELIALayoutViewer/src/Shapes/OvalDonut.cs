/*
 * Builds Direct2D geometry for oval donut pads. OvalDonut reads the pad's OvalDonutSymbol and asks
 * OvalDonutFactory for an unrotated ring centred on the pad. It then rotates the ring by the pad
 * orientation about that centre and disposes the unrotated copy. OvalDonutFactory describes the
 * ring as two concentric ovals. OvalFactory draws each oval as a stadium: two half circles joined
 * by straight sides.
 */
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using Feature = MELMELIA.Odb.Features.Feature;
using Layer = MELMELIA.Odb.Layer;
using OdbSymbols = MELMELIA.Odb.Features;
using Pad = MELMELIA.Odb.Features.Pad;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class OvalDonut : Shape
    {
        /// <summary>
        /// The pad's symbol is cast with as, so a symbol of any other type reaches the factory as
        /// null.
        /// </summary>
        public OvalDonut(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var odbSymbol = pad.Symbol as OdbSymbols.OvalDonutSymbol;

            var factory = new OvalDonutFactory(d2dFactory, odbSymbol, Centre);
            // The using block disposes the unrotated geometry once Shape.Transform has returned
            // the geometry kept in Geometry.
            using (var geom = factory.GetGeometry())
            {
                Geometry = Shape.Transform(d2dFactory, geom, pad.Orientation, Centre);
            }
        }
    }

    internal class OvalDonutFactory
    {
        private Factory m_d2dFactory;
        private OdbSymbols.OvalDonutSymbol m_symbol;
        private Vector2 m_centre;

        public OvalDonutFactory(Factory d2dFactory, OdbSymbols.OvalDonutSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var outer = new OdbSymbols.OvalSymbol(m_symbol.Size.Width, m_symbol.Size.Height);
            var outerFactory = new OvalFactory(m_d2dFactory, outer, m_centre);

            // The inner oval is shrunk by LineWidth on each side, so a 100 x 60 symbol with
            // LineWidth 10 gives an 80 x 40 hole.
            var inner = new OdbSymbols.OvalSymbol(m_symbol.Size.Width - m_symbol.LineWidth * 2, m_symbol.Size.Height - m_symbol.LineWidth * 2);
            var innerFactory = new OvalFactory(m_d2dFactory, inner, m_centre);
            
            var geometries = new Geometry[2];
            geometries[0] = innerFactory.GetGeometry();
            geometries[1] = outerFactory.GetGeometry();
            // With FillMode.Alternate, points inside both ovals are covered twice and stay
            // unfilled, so only the band between the ovals is filled.
            return new GeometryGroup(m_d2dFactory, FillMode.Alternate, geometries);
        }
    }

    internal class OvalFactory
    {
        private Factory m_d2dFactory;

        private readonly float m_width;
        private readonly float m_height;
        private Vector2 m_centre;

        public OvalFactory(Factory d2dFactory, OdbSymbols.OvalSymbol symbol, Vector2 centre)
        {
            m_width = symbol.Width;
            m_height = symbol.Height;
            m_d2dFactory = d2dFactory;

            m_centre = centre;
        }

        /// <summary>
        /// Traces one closed stadium outline around m_centre, with the smaller half size as the end
        /// cap radius.
        /// </summary>
        public Geometry GetGeometry()
        {
            var pathGeometry = new PathGeometry(m_d2dFactory);
            var sink = pathGeometry.Open();

            float w = m_width / 2;
            float h = m_height / 2;

            // Arc size will always be small so we can set accordingly.
            var arcSegment = new ArcSegment() { ArcSize = ArcSize.Small };

            // Taller than wide means caps on top and bottom with radius w. For width 20 and height
            // 60 (w 10, h 30), the path starts at (cx-10, cy+20), arcs to (cx+10, cy+20), runs to
            // (cx+10, cy-20) and arcs to (cx-10, cy-20). Closing the figure then adds the left
            // side.
            if (m_height > m_width)
            {
                var pos = new Vector2(m_centre.X - w, m_centre.Y + h - w);
                sink.BeginFigure(pos, FigureBegin.Filled);
                arcSegment.Size = new Size2F(w, w);
                arcSegment.Point = new Vector2(m_centre.X + w, m_centre.Y + h - w);
                sink.AddArc(arcSegment);
                sink.AddLine(new Vector2(m_centre.X + w, m_centre.Y - h + w));

                // The second cap keeps the same radius and settings; only its end point changes.
                var arcSegment1 = arcSegment;
                arcSegment1.Point = new Vector2(m_centre.X - w, m_centre.Y - h + w);
                sink.AddArc(arcSegment1);
            }
            else
            {
                // Equal width and height also take this branch: both straight sides shrink to zero
                // length and the two half circles make a circle.
                var pos = new Vector2(m_centre.X + w - h, m_centre.Y + h);
                sink.BeginFigure(pos, FigureBegin.Filled);
                arcSegment.Size = new Size2F(h, h);
                arcSegment.Point = new Vector2(m_centre.X + w - h, m_centre.Y - h);
                sink.AddArc(arcSegment);
                sink.AddLine(new Vector2(m_centre.X - w + h, m_centre.Y - h));

                var arcSegment1 = arcSegment;
                arcSegment1.Point = new Vector2(m_centre.X - w + h, m_centre.Y + h);
                sink.AddArc(arcSegment1);
            }

            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return pathGeometry;
        }
    }
}
