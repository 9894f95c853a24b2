using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Represents a half oval shape on a pad surface.
    /// </summary>
    internal class HalfOval : Shape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HalfOval"/> class.
        /// </summary>
        /// <param name="factory">The Direct 2D Factory object.</param>
        /// <param name="strokeStyleFactory">Factory for stroke styles.</param>
        /// <param name="pad">The pad data to drawn.</param>
        public HalfOval(Factory factory,
            StrokeStyleFactory strokeStyleFactory,
                Pad pad)
            : base(pad,pad.Centre,strokeStyleFactory)
        {
            // This assumes the pad's symbol is a HalfOvalSymbol. The geometry is built unrotated
            // and then transformed to the pad orientation.
            var symbol = pad.Symbol as HalfOvalSymbol;

            float width = symbol.Size.Width;
            float height = symbol.Size.Height;

            using (PathGeometry geometry = GetOvalGeometry(factory, width, height, Centre))
            {
                Geometry = Transform(factory, geometry, pad.Orientation, Centre);
            }
        }

        /// <summary>
        /// A rectangle with one semicircular end on the +x side and a square end on the -x side.
        /// The straight part is width minus height/2. For example, with width 4 and height 2, the
        /// arc centre lies at x + 1 and the tip at x + 2.
        /// </summary>
        private static PathGeometry GetOvalGeometry(Factory factory, float width, float height, Vector2 centre)
        {
            var ovalGeometry = new PathGeometry(factory);

            // Get a geometry sink on the oval to build data point by point.
            var sink = ovalGeometry.Open();

            float radius = width / 2;
            float arcRadius = height / 2;

            // Move to starting point.
            var start = new Vector2(centre.X + radius - arcRadius, centre.Y + arcRadius);
            sink.BeginFigure(start, FigureBegin.Filled);

            // Add the rounded end followed by the straight sides.
            var arc = new ArcSegment();

            arc.Size = new Size2F(arcRadius, arcRadius);
            arc.Point = new Vector2(centre.X + radius - arcRadius, centre.Y - arcRadius);

            // Sweep direction and arc size are left at their defaults, so a radius of exactly
            // height/2 makes a half circle between the two points.
            sink.AddArc(arc);

            sink.AddLine(new Vector2(centre.X - radius, centre.Y - arcRadius));
            sink.AddLine(new Vector2(centre.X - radius, centre.Y + arcRadius));

            sink.EndFigure(FigureEnd.Closed);
            sink.Close();

            return ovalGeometry;
        }
    }
}
