/*
 * Builds a dog-bone pad by having DogBoneFactory make the outline around the pad centre, then
 * stores that outline transformed by the pad's orientation around the same centre.
 */
using SharpDX.Direct2D1;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class DogBone : Shape
    {
        public DogBone(Factory d2dFactory, StrokeStyleFactory strokeStyleFactory, Pad pad) : base(pad, pad.Centre, strokeStyleFactory)
        {
            var symbol = pad.Symbol as DogBoneSymbol;
            var factory = new DogBoneFactory(d2dFactory, symbol, Centre);
            var geometry = factory.GetGeometry();
            this.Geometry = Transform(d2dFactory, geometry, pad.Orientation, this.Centre);
        }
    }
}
