using System;
using Basic;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    /// <summary>
    /// Coordinate geometry of schematic objects: rotation, mirroring and rectangles in schematic
    /// coordinates (Y grows upward, angles in degrees counter-clockwise from +X).
    /// </summary>
    public static partial class GeometryUtils
    {
        private const double AngleEpsilon = 1e-6;

        /// <summary>
        /// The angle of each TRotationBy90 value, indexed by its ordinal.
        /// </summary>
        public static readonly int[] RotateBy90Angle = { 0, 90, 180, 270 };

        public static double Sqr(double x) => x * x;

        public static bool DoubleEqual(this double a, double b) => Math.Abs(a - b) < AngleEpsilon;

        public static void Swap<T>(ref T a, ref T b)
        {
            var t = a;
            a = b;
            b = t;
        }

        public static void CoordSwap(ref int a, ref int b) => Swap(ref a, ref b);

        public static int CoordMean(int a, int b) => (int)(((long)a + b) / 2);

        public static double NormalizeAngle(double angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        #region Locations

        public static bool LocationsEqual(this TLocation a, TLocation b) => a.X == b.X && a.Y == b.Y;

        /// <summary>
        /// Rotates the point counter-clockwise about the center by the quarter turns given.
        /// </summary>
        public static TLocation RotateLocation(this TLocation center, TRotationBy90 rotateBy, TLocation point)
        {
            int dx = point.X - center.X;
            int dy = point.Y - center.Y;
            switch (((int)rotateBy % 4 + 4) % 4)
            {
                case 1: return new TLocation { X = center.X - dy, Y = center.Y + dx };
                case 2: return new TLocation { X = center.X - dx, Y = center.Y - dy };
                case 3: return new TLocation { X = center.X + dy, Y = center.Y - dx };
                default: return point;
            }
        }

        /// <summary>
        /// Mirrors the point across the vertical line through the axis location.
        /// </summary>
        public static TLocation MirrorCoords(this TLocation axis, TLocation point) => new TLocation { X = 2 * axis.X - point.X, Y = point.Y };

        /// <summary>
        /// Rotates a vector about the origin by any angle in degrees.
        /// </summary>
        public static TLocation RotatePoint(TLocation point, double angle)
        {
            double radians = angle * Math.PI / 180;
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            return new TLocation
            {
                X = (int)Math.Round(point.X * cos - point.Y * sin),
                Y = (int)Math.Round(point.X * sin + point.Y * cos)
            };
        }

        public static TLocation ScaleLocation(TLocation center, TLocation point, double scaleFactor) => new TLocation
        {
            X = center.X + (int)Math.Round((point.X - center.X) * scaleFactor),
            Y = center.Y + (int)Math.Round((point.Y - center.Y) * scaleFactor)
        };

        /// <summary>
        /// Moves the point to the nearest grid point; a grid of zero or less leaves it.
        /// </summary>
        public static void SnapToGrid(ref TLocation point, int gridSize)
        {
            if (gridSize <= 0)
            {
                return;
            }
            point.X = (int)Math.Round((double)point.X / gridSize) * gridSize;
            point.Y = (int)Math.Round((double)point.Y / gridSize) * gridSize;
        }

        public static int GetDistanceBetweenLocations(TLocation a, TLocation b) =>
            (int)Math.Round(Math.Sqrt(Sqr((double)a.X - b.X) + Sqr((double)a.Y - b.Y)));

        public static int GetManhattanDistanceBetweenLocations(TLocation a, TLocation b) => Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);

        /// <summary>
        /// Direction from the first location to the second, in degrees 0..360.
        /// </summary>
        public static double GetAngleFromLocations(TLocation from, TLocation to) =>
            NormalizeAngle(Math.Atan2((double)to.Y - from.Y, (double)to.X - from.X) * 180 / Math.PI);

        /// <summary>
        /// Orders the two corners so the first holds the smaller and the second the larger X and
        /// Y.
        /// </summary>
        public static void ConvertToPositiveSlope(ref TLocation p1, ref TLocation p2)
        {
            if (p1.X > p2.X)
                CoordSwap(ref p1.X, ref p2.X);
            if (p1.Y > p2.Y)
                CoordSwap(ref p1.Y, ref p2.Y);
        }

        private static double DistanceToSegment(TLocation p, TLocation a, TLocation b)
        {
            double dx = (double)b.X - a.X;
            double dy = (double)b.Y - a.Y;
            double lengthSquared = dx * dx + dy * dy;
            double t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, (((double)p.X - a.X) * dx + ((double)p.Y - a.Y) * dy) / lengthSquared));
            return Math.Sqrt(Sqr(a.X + t * dx - p.X) + Sqr(a.Y + t * dy - p.Y));
        }

        /// <summary>
        /// True when the location is within half the line width plus the tolerance of the segment.
        /// </summary>
        public static bool HitLineSegment(this TLocation hit, TLocation a, TLocation b, int lineWidth, int tolerance) =>
            DistanceToSegment(hit, a, b) <= lineWidth / 2.0 + tolerance;

        public static bool LocationOnLine(this TLocation a, TLocation b, TLocation p) => DistanceToSegment(p, a, b) < 0.5;

        public static bool LocationOnLine(this TLocation a, TLocation b, TLocation p, int tolerance) => DistanceToSegment(p, a, b) <= tolerance;

        private static long Cross(TLocation o, TLocation a, TLocation b) =>
            ((long)a.X - o.X) * ((long)b.Y - o.Y) - ((long)a.Y - o.Y) * ((long)b.X - o.X);

        public static bool LinesIntersect(TLocation p, TLocation q, TLocation p2, TLocation q2)
        {
            long d1 = Cross(p2, q2, p), d2 = Cross(p2, q2, q), d3 = Cross(p, q, p2), d4 = Cross(p, q, q2);
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
                return true;
            return (d1 == 0 && LocationOnLine(p2, q2, p)) || (d2 == 0 && LocationOnLine(p2, q2, q))
                   || (d3 == 0 && LocationOnLine(p, q, p2)) || (d4 == 0 && LocationOnLine(p, q, q2));
        }

        /// <summary>
        /// Collinear segments that share more than a single point.
        /// </summary>
        public static bool LinesOverlap(TLocation p, TLocation q, TLocation p2, TLocation q2)
        {
            if (Cross(p, q, p2) != 0 || Cross(p, q, q2) != 0)
                return false;
            bool horizontalish = Math.Abs(q.X - p.X) >= Math.Abs(q.Y - p.Y);
            int a1 = horizontalish ? Math.Min(p.X, q.X) : Math.Min(p.Y, q.Y);
            int a2 = horizontalish ? Math.Max(p.X, q.X) : Math.Max(p.Y, q.Y);
            int b1 = horizontalish ? Math.Min(p2.X, q2.X) : Math.Min(p2.Y, q2.Y);
            int b2 = horizontalish ? Math.Max(p2.X, q2.X) : Math.Max(p2.Y, q2.Y);
            return Math.Min(a2, b2) > Math.Max(a1, b1);
        }

        /// <summary>
        /// Even-odd test of the location against the polygon's vertices.
        /// </summary>
        public static bool LocationInsidePolygon(TLocation location, IPolygon polygon)
        {
            int count = polygon.GetState_VerticesCount();
            bool inside = false;
            for (int i = 1, j = count; i <= count; j = i++)
            {
                var vi = polygon.GetState_Vertex(i);
                var vj = polygon.GetState_Vertex(j);
                if ((vi.Y > location.Y) != (vj.Y > location.Y)
                    && location.X < (double)(vj.X - vi.X) * (location.Y - vi.Y) / ((double)vj.Y - vi.Y) + vi.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        #endregion

        #region Angles

        public static void RotateAngle(ref double angle, TRotationBy90 rotateBy) => angle = NormalizeAngle(angle + 90 * (int)rotateBy);

        /// <summary>
        /// Mirrors an arc across a vertical axis: the sweep runs from 180 - end to 180 - start.
        /// </summary>
        public static void MirrorAngle(ref double startAngle, ref double endAngle)
        {
            double start = NormalizeAngle(180 - endAngle);
            double end = NormalizeAngle(180 - startAngle);
            startAngle = start;
            endAngle = end;
        }

        /// <summary>
        /// Extent of the arc of the circle (x, y, r) from startAngle counter-clockwise to endAngle.
        /// </summary>
        public static void MaxMinSingleArc(int x, int y, int r, double startAngle, double endAngle, out double minX, out double minY, out double maxX, out double maxY)
        {
            double start = NormalizeAngle(startAngle);
            double sweep = NormalizeAngle(endAngle - start);
            if (sweep.DoubleEqual(0))
                sweep = 360;
            double Px(double a) => x + r * Math.Cos(a * Math.PI / 180);
            double Py(double a) => y + r * Math.Sin(a * Math.PI / 180);
            double x1 = Math.Min(Px(start), Px(start + sweep)), x2 = Math.Max(Px(start), Px(start + sweep));
            double y1 = Math.Min(Py(start), Py(start + sweep)), y2 = Math.Max(Py(start), Py(start + sweep));
            for (int quadrant = 0; quadrant < 720; quadrant += 90)
            {
                if (quadrant >= start && quadrant <= start + sweep)
                {
                    x1 = Math.Min(x1, Px(quadrant)); x2 = Math.Max(x2, Px(quadrant));
                    y1 = Math.Min(y1, Py(quadrant)); y2 = Math.Max(y2, Py(quadrant));
                }
            }
            minX = x1; maxX = x2;
            minY = y1; maxY = y2;
        }

        #endregion

        #region Rectangles

        public static int Width(this TCoordRect rect) => Math.Abs(rect.Right - rect.Left);

        public static int Height(this TCoordRect rect) => Math.Abs(rect.Top - rect.Bottom);

        public static bool IsCoordRectEmpty(TCoordRect rect) => rect.Left == 0 && rect.Right == 0 && rect.Top == 0 && rect.Bottom == 0;

        public static TCoordRect InflateRect(TCoordRect rect, int dx, int dy) => new TCoordRect
        {
            Left = rect.Left - dx, Right = rect.Right + dx, Bottom = rect.Bottom - dy, Top = rect.Top + dy
        };

        public static TCoordRect EnclosingRectangle(this TCoordRect a, TCoordRect b) => new TCoordRect
        {
            Left = Math.Min(a.Left, b.Left), Right = Math.Max(a.Right, b.Right),
            Bottom = Math.Min(a.Bottom, b.Bottom), Top = Math.Max(a.Top, b.Top)
        };

        public static TCoordRect UnionCoordRect(TCoordRect a, TCoordRect b) => IsCoordRectEmpty(a) ? b : IsCoordRectEmpty(b) ? a : a.EnclosingRectangle(b);

        public static bool RectangleEqualRectangle(this TCoordRect a, TCoordRect b) =>
            a.Left == b.Left && a.Right == b.Right && a.Top == b.Top && a.Bottom == b.Bottom;

        public static bool RectEnclosedInRect(this TCoordRect inner, TCoordRect outer) =>
            inner.Left >= outer.Left && inner.Right <= outer.Right && inner.Bottom >= outer.Bottom && inner.Top <= outer.Top;

        public static bool RectTouchRect(TCoordRect a, TCoordRect b) =>
            a.Left <= b.Right && b.Left <= a.Right && a.Bottom <= b.Top && b.Bottom <= a.Top;

        /// <summary>
        /// True when the location lies inside the rectangle or on its edge.
        /// </summary>
        public static bool LocationInsideRect(this TLocation location, TCoordRect rect)
            => location.X >= Math.Min(rect.Left, rect.Right) && location.X <= Math.Max(rect.Left, rect.Right)
               && location.Y >= Math.Min(rect.Bottom, rect.Top) && location.Y <= Math.Max(rect.Bottom, rect.Top);

        /// <summary>
        /// True when both coordinates are within the tolerance of a multiple of the grid size; a
        /// grid of zero or less puts every point on the grid.
        /// </summary>
        public static bool IsPointOnGrid(this TLocation location, int gridSize, int tolerance)
        {
            if (gridSize <= 0)
                return true;
            bool OnGrid(int v)
            {
                long rem = ((long)v % gridSize + gridSize) % gridSize;
                return rem <= tolerance || gridSize - rem <= tolerance;
            }
            return OnGrid(location.X) && OnGrid(location.Y);
        }

        public static TCoordRect MyRectToCoordRect(this TMyRect rect) => new TCoordRect { Left = rect.Left, Right = rect.Right, Top = rect.Top, Bottom = rect.Bottom };

        /// <summary>
        /// Widens the rectangle about its center to at least the given width and height.
        /// </summary>
        public static void ClipZoomRect(ref TCoordRect rect, int minHorSpace, int minVertSpace)
        {
            if (rect.Width() < minHorSpace)
            {
                int center = CoordMean(rect.Left, rect.Right);
                rect.Left = center - minHorSpace / 2;
                rect.Right = rect.Left + minHorSpace;
            }
            if (rect.Height() < minVertSpace)
            {
                int center = CoordMean(rect.Bottom, rect.Top);
                rect.Bottom = center - minVertSpace / 2;
                rect.Top = rect.Bottom + minVertSpace;
            }
        }

        /// <summary>
        /// Gives the zoom rectangle the requested size about its center, then shifts it back
        /// inside the boundary where it sticks out.
        /// </summary>
        public static void ClipZoomRectangleKeepInBoundary(ref TCoordRect zoomRect, TCoordRect boundary, int width, int height)
        {
            int cx = CoordMean(zoomRect.Left, zoomRect.Right);
            int cy = CoordMean(zoomRect.Bottom, zoomRect.Top);
            zoomRect = new TCoordRect { Left = cx - width / 2, Right = cx - width / 2 + width, Bottom = cy - height / 2, Top = cy - height / 2 + height };
            int dx = zoomRect.Left < boundary.Left ? boundary.Left - zoomRect.Left : zoomRect.Right > boundary.Right ? boundary.Right - zoomRect.Right : 0;
            int dy = zoomRect.Bottom < boundary.Bottom ? boundary.Bottom - zoomRect.Bottom : zoomRect.Top > boundary.Top ? boundary.Top - zoomRect.Top : 0;
            zoomRect.Left += dx; zoomRect.Right += dx; zoomRect.Bottom += dy; zoomRect.Top += dy;
        }

        /// <summary>
        /// The rectangle of an unrotated object (pointing along +X) from its hot spot: it runs
        /// halfLength back and forward along X and the offsets below and above in Y.
        /// </summary>
        public static TCoordRect RectNoRotationFromHalfLengthAndOffset(TLocation hotspot, int halfLength, int offsetBelow, int offsetAbove) => new TCoordRect
        {
            Left = hotspot.X - halfLength, Right = hotspot.X + halfLength, Bottom = hotspot.Y - offsetBelow, Top = hotspot.Y + offsetAbove
        };

        /// <summary>
        /// Rotates both corners of the rectangle about the hot spot and normalizes the result.
        /// </summary>
        public static TCoordRect RectRotatedFromRectAroundHotspot(TLocation hotspot, TCoordRect rect, TRotationBy90 orientation)
        {
            var p1 = RotateLocation(hotspot, orientation, new TLocation { X = rect.Left, Y = rect.Bottom });
            var p2 = RotateLocation(hotspot, orientation, new TLocation { X = rect.Right, Y = rect.Top });
            ConvertToPositiveSlope(ref p1, ref p2);
            return new TCoordRect { Left = p1.X, Bottom = p1.Y, Right = p2.X, Top = p2.Y };
        }

        /// <summary>
        /// The side and position of an entry on a rectangle's border after rotating the rectangle
        /// counter-clockwise: positions are measured from the top of a left/right side and from
        /// the left of a top/bottom side, so a quarter turn maps left to bottom, bottom to right,
        /// right to top and top to left.
        /// </summary>
        public static Tuple<TLeftRightSide, int> RotateEntry(TLeftRightSide side, int position, TRotationBy90 rotateBy, int xSize, int ySize)
        {
            for (int i = 0; i < ((int)rotateBy % 4 + 4) % 4; i++)
            {
                switch (side)
                {
                    case TLeftRightSide.eLeftSide: side = TLeftRightSide.eBottomSide; position = ySize - position; break;
                    case TLeftRightSide.eBottomSide: side = TLeftRightSide.eRightSide; position = xSize - position; break;
                    case TLeftRightSide.eRightSide: side = TLeftRightSide.eTopSide; break;
                    default: side = TLeftRightSide.eLeftSide; break;
                }
                Swap(ref xSize, ref ySize);
            }
            return Tuple.Create(side, position);
        }

        #endregion
    }
}

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    /// <summary>
    /// Extension form of GeometryUtils.InflateRect, kept in its own class so that the plain static
    /// form stays callable through "using static GeometryUtils".
    /// </summary>
    public static class CoordRectInflateExtensions
    {
        public static Basic.TCoordRect InflateRect(this Basic.TCoordRect rect, int dx, int dy) => GeometryUtils.InflateRect(rect, dx, dy);
    }
}
