// Stand-in for Triangle.NET: triangulates a polygon with holes by ear clipping (no quality refinement).
using System;
using System.Collections.Generic;
using System.Linq;
using TriangleNet.Geometry;
using TriangleNet.Topology;

namespace TriangleNet.Topology
{
    public class Triangle
    {
        private readonly Vertex[] vertices;

        internal Triangle(Vertex a, Vertex b, Vertex c)
        {
            vertices = new[] { a, b, c };
        }

        public Vertex GetVertex(int index) => vertices[index];
    }
}

namespace TriangleNet
{
    public class Mesh
    {
        public ICollection<Triangle> Triangles { get; } = new List<Triangle>();
    }
}

namespace TriangleNet.Meshing
{
    public class ConstraintOptions
    {
    }

    public class GenericMesher
    {
        /// <summary>Counter-clockwise triangles covering each outer contour less the holes inside it.</summary>
        public Mesh Triangulate(Polygon polygon, ConstraintOptions options)
        {
            var mesh = new Mesh();
            var holes = polygon.Contours.Where(c => c.Hole && c.Points.Count >= 3).Select(c => Oriented(c.Points, false)).ToList();
            foreach (var outer in polygon.Contours.Where(c => !c.Hole && c.Points.Count >= 3).Select(c => Oriented(c.Points, true)))
            {
                var inside = holes.Where(h => Contains(outer, h[0])).ToList();
                holes.RemoveAll(inside.Contains);
                Clip(Bridge(outer, inside), mesh.Triangles);
            }
            return mesh;
        }

        private static double Cross(Vertex o, Vertex a, Vertex b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

        private static bool Same(Vertex a, Vertex b) => a.X == b.X && a.Y == b.Y;

        private static List<Vertex> Oriented(List<Vertex> points, bool counterClockwise)
        {
            double area = 0;
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
                area += points[j].X * points[i].Y - points[i].X * points[j].Y;
            var result = new List<Vertex>(points);
            if (area > 0 != counterClockwise)
                result.Reverse();
            return result;
        }

        private static bool Contains(List<Vertex> ring, Vertex p)
        {
            var inside = false;
            for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
                if ((ring[i].Y > p.Y) != (ring[j].Y > p.Y) &&
                    p.X < (ring[j].X - ring[i].X) * (p.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
                    inside = !inside;
            return inside;
        }

        private static bool Crosses(Vertex a, Vertex b, Vertex c, Vertex d)
        {
            if (Same(a, c) || Same(a, d) || Same(b, c) || Same(b, d))
                return false;
            double d1 = Cross(a, b, c), d2 = Cross(a, b, d), d3 = Cross(c, d, a), d4 = Cross(c, d, b);
            return (d1 > 0) != (d2 > 0) && (d3 > 0) != (d4 > 0) && d1 != 0 && d2 != 0 && d3 != 0 && d4 != 0;
        }

        private static IEnumerable<(Vertex, Vertex)> Edges(List<Vertex> ring)
        {
            for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
                yield return (ring[j], ring[i]);
        }

        /// <summary>
        /// Joins each hole into the outer ring by a cut from the hole's rightmost vertex to the
        /// nearest ring vertex it sees, walking round the hole and back along the cut.
        /// </summary>
        private static List<Vertex> Bridge(List<Vertex> outer, List<List<Vertex>> holes)
        {
            var ring = new List<Vertex>(outer);
            var pending = holes.OrderByDescending(h => h.Max(v => v.X)).ToList();
            while (pending.Count > 0)
            {
                var hole = pending[0];
                pending.RemoveAt(0);
                var m = hole.IndexOf(hole.OrderByDescending(v => v.X).First());
                var from = hole[m];
                var blockers = Edges(ring).Concat(Edges(hole)).Concat(pending.SelectMany(Edges)).ToList();
                var target = Enumerable.Range(0, ring.Count)
                    .OrderBy(i => Math.Pow(ring[i].X - from.X, 2) + Math.Pow(ring[i].Y - from.Y, 2))
                    .Where(i => !blockers.Any(e => Crosses(from, ring[i], e.Item1, e.Item2)) &&
                                !Contains(hole, new Vertex((from.X + ring[i].X) / 2, (from.Y + ring[i].Y) / 2)))
                    .Select(i => (int?)i).FirstOrDefault() ?? 0;
                var cut = new List<Vertex>();
                for (var k = 0; k <= hole.Count; k++)
                    cut.Add(hole[(m + k) % hole.Count]);
                cut.Add(ring[target]);
                ring.InsertRange(target + 1, cut);
            }
            return ring;
        }

        private static void Clip(List<Vertex> ring, ICollection<Triangle> triangles)
        {
            var v = new List<Vertex>(ring);
            var i = 0;
            var misses = 0;
            while (v.Count > 3)
            {
                int n = v.Count, ip = (i + n - 1) % n, inx = (i + 1) % n;
                Vertex a = v[ip], b = v[i], c = v[inx];
                var convex = Cross(a, b, c) > 0;
                if (convex && !v.Any(p => !Same(p, a) && !Same(p, b) && !Same(p, c) &&
                                          Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0))
                {
                    triangles.Add(new Triangle(a, b, c));
                    v.RemoveAt(i);
                    misses = 0;
                }
                else if (misses++ > n)
                {
                    // No ear left (rounding or touching contours): drop a flat vertex, else cut here.
                    var flat = Enumerable.Range(0, n).Where(k => Cross(v[(k + n - 1) % n], v[k], v[(k + 1) % n]) == 0)
                        .Select(k => (int?)k).FirstOrDefault();
                    if (flat == null && convex)
                        triangles.Add(new Triangle(a, b, c));
                    v.RemoveAt(flat ?? i);
                    misses = 0;
                }
                else
                {
                    i++;
                }
                if (v.Count > 0)
                    i %= v.Count;
            }
            if (v.Count == 3 && Cross(v[0], v[1], v[2]) > 0)
                triangles.Add(new Triangle(v[0], v[1], v[2]));
        }
    }
}
