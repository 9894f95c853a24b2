using System;
using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using LibTessDotNet.Double;

namespace CSharpPlugin.PCBLoad.Board.Utils.Regions
{
    /// <summary>
    /// A convex piece of a region (a triangle of its outline), as lines whose outer side is away
    /// from the piece.
    /// </summary>
    public class ConvexContour
    {
        public List<ContourPoint> ContourPoints { get; }
        public List<ContourLine> Lines { get; }

        /// <summary>The points go counter-clockwise, so every line's outer normal points out.</summary>
        public ConvexContour(List<ContourPoint> points)
        {
            ContourPoints = points;
            Lines = new List<ContourLine>(points.Count);
            for (var i = 0; i < points.Count; i++)
                Lines.Add(new ContourLine(points[i], points[(i + 1) % points.Count]));
        }

        public bool Contains(int x, int y)
        {
            return Lines.All(l => !l.IsInOuterSpace(x, y));
        }
    }

    /// <summary>
    /// A board region for point lookups: its first contour is the outline, the others are cutouts.
    /// </summary>
    public class Region
    {
        private readonly List<ContourPoint> outline;
        private readonly List<ConvexContour> cutouts;

        public int InternalUID { get; }
        public List<ConvexContour> ConvexContours { get; }

        /// <summary>The contours as integer polygons, for clipping board items by the region.</summary>
        public List<List<IntPoint>> ClippingContours { get; }

        public Region(List<List<ContourPoint>> contours, int internalUID)
        {
            InternalUID = internalUID;
            ClippingContours = contours.Select(c => c.Select(p => new IntPoint(p.X, p.Y)).ToList()).ToList();
            outline = contours.Count > 0 ? contours[0] : new List<ContourPoint>();
            ConvexContours = Triangulate(outline);
            cutouts = contours.Skip(1).SelectMany(Triangulate).ToList();
        }

        private static List<ConvexContour> Triangulate(List<ContourPoint> contour)
        {
            var tess = new Tess();
            var vertices = contour.Select(p => new ContourVertex { Position = new Vec3 { X = p.X, Y = p.Y } }).ToArray();
            tess.AddContour(vertices);
            // Counter-clockwise or clockwise outlines alike: Positive first, else Negative.
            tess.Tessellate(WindingRule.Positive, ElementType.Polygons, 3);
            if (tess.ElementCount == 0)
            {
                tess.AddContour(vertices.Reverse().ToArray());
                tess.Tessellate(WindingRule.Positive, ElementType.Polygons, 3);
            }
            var result = new List<ConvexContour>(tess.ElementCount);
            for (var i = 0; i < tess.ElementCount; i++)
            {
                result.Add(new ConvexContour(Enumerable.Range(0, 3)
                    .Select(k => tess.Vertices[tess.Elements[i * 3 + k]].Position)
                    .Select(v => new ContourPoint(v.X, v.Y)).ToList()));
            }
            return result;
        }

        public bool Contains(int x, int y)
        {
            return ConvexContours.Any(c => c.Contains(x, y)) && !cutouts.Any(c => c.Contains(x, y));
        }

        /// <summary>Distance from the point to the nearest edge of the outline.</summary>
        public double GetOuterDistance(double x, double y)
        {
            var min = double.MaxValue;
            for (var i = 0; i < outline.Count; i++)
            {
                ContourPoint a = outline[i], b = outline[(i + 1) % outline.Count];
                double dx = b.X - a.X, dy = b.Y - a.Y, lengthSqr = dx * dx + dy * dy;
                var t = lengthSqr == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - a.X) * dx + (y - a.Y) * dy) / lengthSqr));
                double px = a.X + t * dx - x, py = a.Y + t * dy - y;
                min = Math.Min(min, Math.Sqrt(px * px + py * py));
            }
            return min;
        }

        public bool IsCircleIntersects(int x, int y, float radius)
        {
            return Contains(x, y) || GetOuterDistance(x, y) <= radius;
        }
    }

    /// <summary>
    /// A grid over all regions: each cell knows the regions whose bounds overlap it, so a point is
    /// tested only against those.
    /// </summary>
    public class RegionsNet
    {
        private const int CellsPerSide = 16;

        public class Cell
        {
            public List<Region> Regions { get; } = new List<Region>();

            public Region GetRegion(int x, int y)
            {
                return Regions.FirstOrDefault(r => r.Contains(x, y));
            }
        }

        private readonly ContourBounds bounds = new ContourBounds();
        private readonly Cell[,] cells = new Cell[CellsPerSide, CellsPerSide];
        private readonly Cell outside = new Cell();

        public RegionsNet(Dictionary<int, Region> regions)
        {
            foreach (var region in regions.Values)
                bounds.AppendRegion(region);
            for (var i = 0; i < CellsPerSide; i++)
                for (var j = 0; j < CellsPerSide; j++)
                    cells[i, j] = new Cell();
            foreach (var region in regions.Values)
            {
                var regionBounds = new ContourBounds();
                regionBounds.AppendRegion(region);
                if (!regionBounds.Inited)
                    continue;
                int i0 = Index(regionBounds.MinX, bounds.MinX, bounds.Width), i1 = Index(regionBounds.MaxX, bounds.MinX, bounds.Width);
                int j0 = Index(regionBounds.MinY, bounds.MinY, bounds.Height), j1 = Index(regionBounds.MaxY, bounds.MinY, bounds.Height);
                for (var i = i0; i <= i1; i++)
                    for (var j = j0; j <= j1; j++)
                        cells[i, j].Regions.Add(region);
            }
        }

        private static int Index(double value, double min, double size)
        {
            if (size <= 0)
                return 0;
            return Math.Max(0, Math.Min(CellsPerSide - 1, (int)((value - min) / size * CellsPerSide)));
        }

        public Cell GetCell(int x, int y)
        {
            if (!bounds.Inited || x < bounds.MinX || x > bounds.MaxX || y < bounds.MinY || y > bounds.MaxY)
                return outside;
            return cells[Index(x, bounds.MinX, bounds.Width), Index(y, bounds.MinY, bounds.Height)];
        }
    }
}
