/*
 * Builds a round donut pad as one path holding two full circles about the pad centre, the outer
 * then the inner. Each circle is drawn as two half-circle arcs. The path keeps the sink's default
 * alternate fill mode, so the inner circle cuts a hole in the outer one.
 */
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RoundDonut : Shape
    {
        public RoundDonut(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            // The pad symbol must be a RoundDonutSymbol; otherwise the cast gives null and
            // GetGeometry fails on its first member access.
            var symbol = pad.Symbol as RoundDonutSymbol;

            var factory = new RoundDonutFactory(d2dFactory, symbol, Centre);

            Geometry = factory.GetGeometry();
        }
    }
    class RoundDonutFactory : ShapeFactoryBase
    {
        private readonly Vector2 m_centre;
        private readonly RoundDonutSymbol m_symbol;
        private readonly Factory m_factory;

        public RoundDonutFactory(Factory d2dfactory, RoundDonutSymbol symbol, Vector2 centre)
        {
            m_centre = centre;
            m_symbol = symbol;
            m_factory = d2dfactory;
        }

        public Geometry GetGeometry()
        {
            var innerRadius = m_symbol.InnerDiameter / 2.0f;
            var outerRadius = m_symbol.OuterDiameter / 2.0f;
            // Using the radius on both axes makes each arc circular.
            var size = new Size2F(outerRadius, outerRadius);
            var innerSize = new Size2F(innerRadius, innerRadius);
            var path = new PathGeometry(m_factory);
            var sink = path.Open();

            AddCircle(sink, outerRadius, size);
            AddCircle(sink, innerRadius, innerSize);

            sink.Close();

            return path;
        }

        private void AddCircle(GeometrySink sink, float radius, Size2F size)
        {
            // A single arc cannot end where it starts. The circle therefore runs from the
            // rightmost point to the leftmost and back, using arcs from the inherited CreateArc.
            var startPoint = m_centre + new Vector2(radius, 0);
            var endPoint = m_centre + new Vector2(-radius, 0);
            sink.BeginFigure(startPoint, FigureBegin.Filled);
            
            // This local function reuses the captured sink and size for both halves.
            void AddArch(Vector2 point)
            {
                var topArc = CreateArc(point, size);
                sink.AddArc(topArc);
            }
            AddArch(endPoint);
            AddArch(startPoint);
            
            sink.EndFigure(FigureEnd.Closed);
        }
    }
}
