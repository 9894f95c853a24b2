/*
 * Gives shape factories one helper that makes a Direct2D arc segment ending at endPoint with the
 * radii in size; rotation, sweep direction and arc size stay at their defaults.
 */
using System.Drawing;
using SharpDX;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;
using SDXM  = SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.Shapes
{
    class ShapeFactoryBase
    {
        protected SDXD2D.ArcSegment CreateArc(Vector2 endPoint, Size2F size)
        {
            return new SDXD2D.ArcSegment
            {
                Size = size,
                Point = endPoint
            };
        }
    }
}
