using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Represents a home plate shape on a pad surface.
    /// </summary>
    internal class HomePlate : Shape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HomePlate"/> class.
        /// </summary>
        /// <param name="d2dFactory">The Direct 2D Factory object.</param>
        /// <param name="strokeStyleFactory">Factory for stroke styles.</param>
        /// <param name="pad">The pad data to drawn.</param>
        public HomePlate(Factory d2dFactory,
            StrokeStyleFactory strokeStyleFactory,
                Pad pad)
            : base(pad, pad.Centre, strokeStyleFactory)
        {
            // This assumes the pad's symbol is a HomePlateSymbol. The geometry is built unrotated,
            // then transformed to the pad orientation and disposed.
            var symbol = pad.Symbol as HomePlateSymbol;
            var factory = new HomePlateFactory(d2dFactory, symbol, Centre);
            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }
    }
}
