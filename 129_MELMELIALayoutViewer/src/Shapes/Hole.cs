using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Represents a hole shape on a pad surface.
    /// </summary>
    internal class Hole : Shape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Hole"/> class.
        /// </summary>
        /// <param name="d2dFactory">The Direct 2D Factory object.</param>
        /// <param name="strokeStyleFactory">Factory for stroke styles.</param>
        /// <param name="pad">The pad data to drawn.</param>
        public Hole(Factory d2dFactory,
            StrokeStyleFactory strokeStyleFactory,
                Pad pad)
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            // The pad's symbol must be a HoleSymbol. The hole is a circle, so it is never rotated.
            var data = pad.Symbol as HoleSymbol;

            var geometry = new SharpDX.Direct2D1.Ellipse(Centre, data.Diameter / 2f, data.Diameter / 2f);
            Geometry = new EllipseGeometry(d2dFactory, geometry);
        }
    }
}
