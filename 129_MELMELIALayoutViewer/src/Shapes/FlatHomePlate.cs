using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Represents a flat home plate shape on a pad surface.
    /// </summary>
    internal class FlatHomePlate : Shape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatHomePlate"/> class.
        /// </summary>
        /// <param name="d2dFactory">The Direct 2D Factory object.</param>
        /// <param name="strokeStyleFactory">Factory for stroke styles.</param>
        /// <param name="pad">The pad data to drawn.</param>
        public FlatHomePlate(Factory d2dFactory,
            StrokeStyleFactory strokeStyleFactory,
                Pad pad)
            : base(pad,pad.Centre,strokeStyleFactory)
        {
            // This assumes the pad's symbol is a FlatHomePlateSymbol. The geometry is built
            // unrotated, then transformed to the pad orientation and disposed.
            var symbol = pad.Symbol as FlatHomePlateSymbol;
            var factory = new FlatHomePlateFactory(d2dFactory, symbol, Centre);
            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }
    }
}
