/*
 * Holds pairs of image source rectangles and transformed destination rectangles for drawing
 * bitmaps, with clipping against a target area. The Add overloads push one source and one
 * destination per call into two lists kept at the same length, so one index addresses a matching
 * pair. Destination corners pass through the world transform and are then normalized so left ≤
 * right and top ≤ bottom, since a flipping transform can swap them. TryGet trims a pair to a
 * target rectangle and shrinks the source in proportion to what was cut from the destination.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
    /// <summary>
    /// Rectangle given by two corners in double precision; the corners are kept as given, in any
    /// order.
    /// </summary>
    public struct RectangleD
    {
        public RectangleD(double x1, double y1, double x2, double y2)
        {
            X1 = x1;
            X2 = x2;
            Y1 = y1;
            Y2 = y2;
        }

        public RectangleD(Rectangle rect)
        {
            X1 = rect.Left;
            X2 = rect.Right;
            Y1 = rect.Top;
            Y2 = rect.Bottom;
        }

        public double X1;

        public double Y1;

        public double X2;

        public double Y2;
    }

    public class ImageGeometryCoords
    {
        private List<RawRectangleF> sourceList = new List<RawRectangleF>();

        private List<RawRectangleF> destList = new List<RawRectangleF>();

        /// <summary>
        /// The source covers the whole bitmap, from (0,0) to its size, and only the destination
        /// corners are transformed.
        /// </summary>
        public void Add(Image bitmap, double x1, double y1, double x2, double y2, IDrawTransform worldTransform)
        {
            var lx1 = x1;
            var ly1 = y1;

            worldTransform.ApplyCoordXY(ref lx1, ref ly1);

            var lx2 = x2;
            var ly2 = y2;

            worldTransform.ApplyCoordXY(ref lx2, ref ly2);

            // normalize (x1 should be less than x2; y1 should be less than y2)
            var r = new RawRectangleF((float)Math.Min(lx1, lx2), (float)Math.Min(ly1, ly2), (float)Math.Max(lx1, lx2), (float)Math.Max(ly1, ly2));

            var size = bitmap.Size;

            var source = new RawRectangleF(0, 0, size.Width, size.Height);

            sourceList.Add(source);
            destList.Add(r);
        }

        /// <summary>
        /// The source rectangle stays in image coordinates and is only normalized; the destination
        /// is transformed and then normalized.
        /// </summary>
        public void Add(RectangleD source, RectangleD dest, IDrawTransform worldTransform)
        {
            var sx1 = source.X1;
            var sy1 = source.Y1;
            var sx2 = source.X2;
            var sy2 = source.Y2;

            var sourceRect = new RawRectangleF((float)Math.Min(sx1, sx2), (float)Math.Min(sy1, sy2), (float)Math.Max(sx1, sx2), (float)Math.Max(sy1, sy2));

            var x1 = dest.X1;
            var y1 = dest.Y1;

            worldTransform.ApplyCoordXY(ref x1, ref y1);

            var x2 = dest.X2;
            var y2 = dest.Y2;

            worldTransform.ApplyCoordXY(ref x2, ref y2);

            // normalize (x1 should be less than x2; y1 should be less than y2:
            var destRect = new RawRectangleF((float)Math.Min(x1, x2), (float)Math.Min(y1, y2), (float)Math.Max(x1, x2), (float)Math.Max(y1, y2));

            sourceList.Add(sourceRect);
            destList.Add(destRect);
        }

        public void Get(int index, out RawRectangleF source, out RawRectangleF dest)
        {
            source = sourceList[index];
            dest = destList[index];
        }

        /// <summary>
        /// Returns false when dest does not meet target, leaving source and dest as stored. When
        /// they meet and IsInclude(target, dest) is false, dest is clipped to the intersection and
        /// each source edge moves by the cut amount times the source/dest size ratio. Example:
        /// source 0..100, dest 0..200 and a clip to 50..200 give sx = 0.5, sl = (0 − 50) × 0.5 =
        /// −25, so source becomes 25..100.
        /// </summary>
        public bool TryGet(int index, RawRectangleF target, out RawRectangleF source, out RawRectangleF dest)
        {
            Get(index, out source, out dest);

            var intersects = RawRectangleFHelper.IsIntersect(target, dest);

            if (intersects && !RawRectangleFHelper.IsInclude(target, dest))
            {
                var dest1 = RawRectangleFHelper.Intersect(target, dest);

                var sx = (source.Right - source.Left) / (dest.Right - dest.Left);
                var sy = (source.Top - source.Bottom) / (dest.Top - dest.Bottom);

                var sl = (dest.Left - dest1.Left) * sx;
                var sr = (dest.Right - dest1.Right) * sx;

                var st = (dest.Top - dest1.Top) * sy;
                var sb = (dest.Bottom - dest1.Bottom) * sy;

                var source1 = new RawRectangleF(source.Left - sl, source.Top - st, source.Right - sr, source.Bottom - sb);

                source = source1;
                dest = dest1;
            }

            return intersects;
        }

        public int Count => sourceList.Count;
    }
}
