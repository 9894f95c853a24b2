using System.Drawing;
using SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Created an empty shape that can be used as a placeholder.  IsEmpty will always be true.
    /// </summary>
    internal class EmptyShape : Shape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyShape"/> class.
        /// </summary>
        /// <param name="factory">Direct2D1 Factory object.</param>
        public EmptyShape(Factory factory)
            : base(new PointF(0, 0))
        {
            // A zero-area rectangle gives a valid geometry that draws nothing. It has no pad and
            // sits at the origin.
            Geometry = new RectangleGeometry(factory, new SharpDX.Mathematics.Interop.RawRectangleF(0, 0, 0, 0));
        }
    }
}
