/*
 * Holds extra shapes the renderer overlays: an optional measure line plus geometries, rectangles
 * and line segments, which start as empty lists rather than null.
 */
using System.Collections.Generic;

using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class Transients
    {
        public (Vector2 Start, Vector2 End)? MeasureLine { get; set; }

        public IEnumerable<Geometry> Geometries { get; set; } = new List<Geometry>();

        public IEnumerable<RawRectangleF> Rectangles { get; set; } = new List<RawRectangleF>();

        public IEnumerable<(Vector2 start, Vector2 end)> LineSegments { get; set; } = new List<(Vector2, Vector2)>();
    }
}
