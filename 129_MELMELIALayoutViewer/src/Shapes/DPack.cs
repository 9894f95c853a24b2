using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Represents a D-Pack shape on a pad surface.
    /// </summary>
    internal class DPack : Shape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DPack"/> class.
        /// </summary>
        /// <param name="d2dFactory">The Direct 2D Factory object.</param>
        /// <param name="strokeStyleFactory">Factory for stroke styles.</param>
        /// <param name="pad">The pad data to drawn.</param>
        public DPack(Factory d2dFactory,
                     StrokeStyleFactory strokeStyleFactory,
                     Pad pad)
            : base(pad, pad.Centre,strokeStyleFactory)
        {
            // This assumes the pad's symbol is a DPackSymbol. Any other symbol type gives a null
            // here and fails inside the factory.
            var symbol = pad.Symbol as DPackSymbol;
            DPackFactory factory = new DPackFactory(d2dFactory, symbol, Centre);
            // The untransformed geometry is disposed once Transform has produced the rotated copy.
            using (var geometry = factory.GetGeometry())
            {
                Geometry = Transform(d2dFactory, geometry, pad.Orientation, Centre);
            }
        }
    }
}
