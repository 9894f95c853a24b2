/*
 * Extends WPF Rect and Point for corner editing and quarter-turn rotation. A rectangle's corners
 * travel as control points in a fixed order: top-left 0, top-right 1, bottom-right 2, bottom-left
 * 3. ToControlPointDatas produces that order, GetVertexes follows it, and ToRect relies on it to
 * rebuild the rectangle.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using System.Windows;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions
{
    public static class RectExtensions
    {
        /// <summary>
        /// These indices are both the Index stored in each control point and the array position
        /// that ToRect reads, so producers must keep the two equal.
        /// </summary>
        public const int TopLeftIndex = 0;
        
        public const int TopRightIndex = 1;
        
        public const int BottomRightIndex = 2;
        
        public const int BottomLeftIndex = 3;

        public static double XMin(this Rect rect) => Math.Min(rect.Left, rect.Right);

        public static double XMax(this Rect rect) => Math.Max(rect.Left, rect.Right);

        public static double YMin(this Rect rect) => Math.Min(rect.Top, rect.Bottom);

        public static double YMax(this Rect rect) => Math.Max(rect.Top, rect.Bottom);

        public static bool IsVertex(this Rect rect, Point point, double delta = 0)
        {
            var vertexes = new [] {rect.BottomRight, rect.BottomLeft, rect.TopLeft, rect.TopRight};
            // With a positive delta, each corner becomes a square of side 2*delta, edges included,
            // so corner (0,0) with delta 2 matches (1.5,-2). Otherwise only exact corner
            // coordinates match.
            if (delta > 0)
            {
                foreach (var vertex in vertexes)
                {
                    var vertexRect = new Rect(vertex, new Size());
                    vertexRect.Inflate(delta, delta);
                    if (vertexRect.Contains(point))
                    {
                        return true;
                    }
                }
                return false;
            }
            return vertexes.Contains(point);
        }
        
        public static ControlPointData[] ToControlPointDatas(this Rect rect) 
            => new ControlPointData[]
                {
                    new ControlPointData() { Index = TopLeftIndex, Location = rect.TopLeft },
                    new ControlPointData() { Index = TopRightIndex, Location = rect.TopRight },
                    new ControlPointData() { Index = BottomRightIndex, Location = rect.BottomRight },
                    new ControlPointData() { Index = BottomLeftIndex, Location = rect.BottomLeft }
                };

        public static ControlPointData[] ToControlPointDatas(this Rect rect, int activeIndex)
            => new ControlPointData[]
                {
                    new ControlPointData() { Index = TopLeftIndex, Location = rect.TopLeft, Active = activeIndex == TopLeftIndex },
                    new ControlPointData() { Index = TopRightIndex, Location = rect.TopRight, Active = activeIndex == TopRightIndex },
                    new ControlPointData() { Index = BottomRightIndex, Location = rect.BottomRight, Active = activeIndex == BottomRightIndex },
                    new ControlPointData() { Index = BottomLeftIndex, Location = rect.BottomLeft, Active = activeIndex == BottomLeftIndex }
                };

        public static Rect ToRect(this ControlPointData[] points)
        {
            // Casting to nullable lets FirstOrDefault return null when no point is active, instead
            // of a default struct that looks like a real point.
            var activePoint = points.Cast<ControlPointData?>().Where(p => p.HasValue).FirstOrDefault(p => p.Value.Active);
            if (!activePoint.HasValue)
            {
                return new Rect(points[TopLeftIndex].Location, points[BottomRightIndex].Location);
            }
            // The diagonal containing the active corner is used, since the dragged corner and its
            // opposite carry the new size. The Rect constructor orders coordinates, so dragging
            // past the opposite corner flips the rectangle. An active top-right at (12,-3) with
            // bottom-left (0,10) gives X 0, Y -3, width 12 and height 13.
            switch (activePoint.Value.Index)
            {
                case TopLeftIndex:
                case BottomRightIndex:
                    return new Rect(points[TopLeftIndex].Location, points[BottomRightIndex].Location);
                case TopRightIndex:
                case BottomLeftIndex:
                    return new Rect(points[TopRightIndex].Location, points[BottomLeftIndex].Location);
                default:
                    throw new Exception();
            }
        }

        public static IEnumerable<Point> GetVertexes(this Rect rect)
        {
            yield return rect.TopLeft;
            yield return rect.TopRight;
            yield return rect.BottomRight;
            yield return rect.BottomLeft;
        }
        
        public static Rect CorrectSides(this Rect rect)
        {
            var left = Math.Min(rect.TopLeft.X, rect.BottomRight.X);
            var right = Math.Max(rect.TopLeft.X, rect.BottomRight.X);
            var top = Math.Min(rect.TopLeft.Y, rect.BottomRight.Y);
            var bottom = Math.Max(rect.TopLeft.Y, rect.BottomRight.Y);
            return new Rect(new Point(left, top), new Point(right, bottom));
        }

        public static bool IsHorizontal(this Rect rect, double tolerance)
        {
            // True only for a flat rect, whose height is under the tolerance while its width
            // exceeds it. A size exactly equal to the tolerance satisfies neither condition.
            return Math.Abs(rect.TopLeft.Y - rect.BottomRight.Y) < tolerance &&
                   Math.Abs(rect.TopLeft.X - rect.BottomRight.X) > tolerance;
        }

        public static bool IsVertical(this Rect rect, double tolerance)
        {
            return Math.Abs(rect.TopLeft.Y - rect.BottomRight.Y) > tolerance &&
                   Math.Abs(rect.TopLeft.X - rect.BottomRight.X) < tolerance;
        }

        public static Point Rotate(this Point point, Point aroundPoint, OrthogonalRotation rotation)
        {
            var oldX = point.X - aroundPoint.X;
            var oldY = point.Y - aroundPoint.Y;
            double cosAngle = 1;
            double sinAngle = 0;
            // Quarter-turn sine and cosine are written out exactly. Any other value keeps cos 1
            // and sin 0, which is the identity.
            switch (rotation)
            {
                case OrthogonalRotation.Ccw90:
                    cosAngle = 0;
                    sinAngle = 1;
                    break;
                case OrthogonalRotation.Ccw180:
                    cosAngle = -1;
                    sinAngle = 0;
                    break;
                case OrthogonalRotation.Ccw270:
                    cosAngle = 0;
                    sinAngle = -1;
                    break;
            }
            // Example: (1,0) rotated around (0,0) with Ccw90 becomes (0,1).
            return new Point(cosAngle * oldX - sinAngle * oldY + aroundPoint.X, sinAngle * oldX + cosAngle * oldY + aroundPoint.Y);
        }

        public static Rect Rotate(this Rect rect, Point aroundPoint, OrthogonalRotation rotation)
        {
            // All corners are rotated and their bounding box is taken. For example, (0,0,4,2)
            // turned Ccw90 about the origin gives corners (0,0), (0,4), (-2,0) and (-2,4), so the
            // result is X -2, Y 0, width 2, height 4.
            var corners = new[] { rect.TopLeft, rect.TopRight, rect.BottomLeft, rect.BottomRight };
            for (var i = 0; i < corners.Length; i++)
            {
                corners[i] = corners[i].Rotate(aroundPoint, rotation);
            }
            var minX = corners[0].X;
            var maxX = corners[0].X;
            var minY = corners[0].Y;
            var maxY = corners[0].Y;
            for (var i = 0; i < corners.Length; i++)
            {
                minX = Math.Min(minX, corners[i].X);
                maxX = Math.Max(maxX, corners[i].X);
                minY = Math.Min(minY, corners[i].Y);
                maxY = Math.Max(maxY, corners[i].Y);
            }
            return new Rect(new Point(minX, minY), new Point(maxX, maxY));
        }
    }
}
