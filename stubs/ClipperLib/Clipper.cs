// Stand-in for the Clipper polygon library: boolean operations on closed integer polygons.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClipperLib
{
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public IntPoint(double x, double y)
        {
            X = (long)x;
            Y = (long)y;
        }
    }

    /// <summary>
    /// Splits every edge where it meets another, keeps the pieces that have the result inside on
    /// one side only (by the winding of both operands just left and right of the piece), and joins
    /// them into closed paths: outer paths counter-clockwise (positive area) first, holes after.
    /// </summary>
    public class Clipper
    {
        // Coordinates are 32-bit; cross products are taken in decimal, where they stay exact.
        private const long Range = int.MaxValue;
        private const double Offset = 1e-3;

        private readonly List<List<IntPoint>> subjects = new List<List<IntPoint>>();
        private readonly List<List<IntPoint>> clips = new List<List<IntPoint>>();

        public bool AddPolygon(List<IntPoint> polygon, PolyType polyType) => AddPath(polygon, polyType);

        public bool AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
        {
            if (!closed)
                throw new ClipperException("Only closed paths are supported.");
            var added = false;
            foreach (var path in paths)
                added |= AddPath(path, polyType);
            return added;
        }

        public bool Execute(ClipType clipType, List<List<IntPoint>> solution)
            => Execute(clipType, solution, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd);

        public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType, PolyFillType clipFillType)
        {
            var edges = Edges(subjects, PolyType.ptSubject).Concat(Edges(clips, PolyType.ptClip)).ToList();
            var pieces = Split(edges);
            var directed = new List<(IntPoint From, IntPoint To)>();
            foreach (var (p, q) in pieces)
            {
                double dx = q.X - p.X, dy = q.Y - p.Y, len = Math.Sqrt(dx * dx + dy * dy);
                double mx = (p.X + q.X) / 2.0, my = (p.Y + q.Y) / 2.0, nx = -dy / len * Offset, ny = dx / len * Offset;
                var left = Inside(edges, mx + nx, my + ny, clipType, subjFillType, clipFillType);
                var right = Inside(edges, mx - nx, my - ny, clipType, subjFillType, clipFillType);
                if (left && !right)
                    directed.Add((p, q));
                else if (right && !left)
                    directed.Add((q, p));
            }
            solution.Clear();
            solution.AddRange(Loops(directed).OrderByDescending(Area));
            return true;
        }

        public static bool Orientation(List<IntPoint> poly) => Area(poly) >= 0;

        public static void ReversePaths(List<List<IntPoint>> polys)
        {
            foreach (var poly in polys)
                poly.Reverse();
        }

        private static double Area(List<IntPoint> poly)
        {
            double a = 0;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                a += (double)poly[j].X * poly[i].Y - (double)poly[i].X * poly[j].Y;
            return a / 2;
        }

        private bool AddPath(List<IntPoint> path, PolyType polyType)
        {
            if (path.Any(p => Math.Abs(p.X) > Range || Math.Abs(p.Y) > Range))
                throw new ClipperException("Coordinate outside allowed range");
            if (path.Count < 3)
                return false;
            (polyType == PolyType.ptSubject ? subjects : clips).Add(new List<IntPoint>(path));
            return true;
        }

        private static IEnumerable<(IntPoint A, IntPoint B, PolyType Type)> Edges(List<List<IntPoint>> paths, PolyType type)
        {
            foreach (var path in paths)
                for (int i = 0, j = path.Count - 1; i < path.Count; j = i++)
                    if (path[j].X != path[i].X || path[j].Y != path[i].Y)
                        yield return (path[j], path[i], type);
        }

        private static double Cross(double ax, double ay, double bx, double by)
            => (double)((decimal)ax * (decimal)by - (decimal)ay * (decimal)bx);

        /// <summary>The distinct pieces of all edges, cut where edges cross, touch or overlap.</summary>
        private static HashSet<(IntPoint, IntPoint)> Split(List<(IntPoint A, IntPoint B, PolyType Type)> edges)
        {
            var cuts = edges.Select(e => new List<double> { 0, 1 }).ToList();
            for (var i = 0; i < edges.Count; i++)
            {
                var (a1, b1, _) = edges[i];
                for (var j = i + 1; j < edges.Count; j++)
                {
                    var (a2, b2, _) = edges[j];
                    if (Math.Max(a1.X, b1.X) < Math.Min(a2.X, b2.X) || Math.Max(a2.X, b2.X) < Math.Min(a1.X, b1.X) ||
                        Math.Max(a1.Y, b1.Y) < Math.Min(a2.Y, b2.Y) || Math.Max(a2.Y, b2.Y) < Math.Min(a1.Y, b1.Y))
                        continue;
                    double d1x = b1.X - a1.X, d1y = b1.Y - a1.Y, d2x = b2.X - a2.X, d2y = b2.Y - a2.Y;
                    double ox = a2.X - a1.X, oy = a2.Y - a1.Y;
                    var d = Cross(d1x, d1y, d2x, d2y);
                    if (d != 0)
                    {
                        double t = Cross(ox, oy, d2x, d2y) / d, u = Cross(ox, oy, d1x, d1y) / d;
                        if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
                        {
                            cuts[i].Add(t);
                            cuts[j].Add(u);
                        }
                    }
                    else if (Cross(ox, oy, d1x, d1y) == 0)
                    {
                        // Collinear: each edge is cut where the other one ends.
                        double l1 = d1x * d1x + d1y * d1y, l2 = d2x * d2x + d2y * d2y;
                        cuts[i].Add((ox * d1x + oy * d1y) / l1);
                        cuts[i].Add(((b2.X - a1.X) * d1x + (b2.Y - a1.Y) * d1y) / l1);
                        cuts[j].Add((-ox * d2x - oy * d2y) / l2);
                        cuts[j].Add(((b1.X - a2.X) * d2x + (b1.Y - a2.Y) * d2y) / l2);
                    }
                }
            }
            var pieces = new HashSet<(IntPoint, IntPoint)>();
            for (var i = 0; i < edges.Count; i++)
            {
                var (a, b, _) = edges[i];
                var points = cuts[i].Where(t => t >= 0 && t <= 1).OrderBy(t => t)
                    .Select(t => new IntPoint((long)Math.Round(a.X + t * (b.X - a.X)), (long)Math.Round(a.Y + t * (b.Y - a.Y))))
                    .ToList();
                for (var k = 1; k < points.Count; k++)
                {
                    IntPoint p = points[k - 1], q = points[k];
                    if (p.X == q.X && p.Y == q.Y)
                        continue;
                    pieces.Add(p.X < q.X || (p.X == q.X && p.Y < q.Y) ? (p, q) : (q, p));
                }
            }
            return pieces;
        }

        private static bool Inside(List<(IntPoint A, IntPoint B, PolyType Type)> edges, double x, double y,
            ClipType clipType, PolyFillType subjFillType, PolyFillType clipFillType)
        {
            int ws = 0, wc = 0;
            foreach (var (a, b, type) in edges)
            {
                var w = 0;
                if (a.Y <= y && b.Y > y && Cross(b.X - a.X, b.Y - a.Y, x - a.X, y - a.Y) > 0)
                    w = 1;
                else if (b.Y <= y && a.Y > y && Cross(b.X - a.X, b.Y - a.Y, x - a.X, y - a.Y) < 0)
                    w = -1;
                if (type == PolyType.ptSubject)
                    ws += w;
                else
                    wc += w;
            }
            bool s = Filled(ws, subjFillType), c = Filled(wc, clipFillType);
            switch (clipType)
            {
                case ClipType.ctIntersection: return s && c;
                case ClipType.ctUnion: return s || c;
                case ClipType.ctDifference: return s && !c;
                default: return s ^ c;
            }
        }

        private static bool Filled(int winding, PolyFillType fillType)
        {
            switch (fillType)
            {
                case PolyFillType.pftEvenOdd: return (winding & 1) != 0;
                case PolyFillType.pftNonZero: return winding != 0;
                case PolyFillType.pftPositive: return winding > 0;
                default: return winding < 0;
            }
        }

        /// <summary>
        /// Joins directed pieces into closed paths. Where several pieces leave one point, the path
        /// takes the one turning least clockwise from where it came, so touching paths stay apart.
        /// </summary>
        private static List<List<IntPoint>> Loops(List<(IntPoint From, IntPoint To)> directed)
        {
            var outgoing = directed.Select((e, i) => (e, i)).ToLookup(x => x.e.From, x => x.i);
            var used = new bool[directed.Count];
            var loops = new List<List<IntPoint>>();
            for (var start = 0; start < directed.Count; start++)
            {
                if (used[start])
                    continue;
                var loop = new List<IntPoint>();
                var cur = start;
                while (true)
                {
                    used[cur] = true;
                    var (from, to) = directed[cur];
                    loop.Add(from);
                    if (to.Equals(directed[start].From))
                        break;
                    var back = Math.Atan2(from.Y - to.Y, from.X - to.X);
                    var next = outgoing[to].Where(i => !used[i])
                        .Select(i => (i, turn: Turn(back, Math.Atan2(directed[i].To.Y - to.Y, directed[i].To.X - to.X))))
                        .OrderBy(x => x.turn).Select(x => (int?)x.i).FirstOrDefault();
                    if (next == null)
                        break;
                    cur = next.Value;
                }
                var simple = WithoutCollinear(loop);
                if (simple.Count >= 3 && Area(simple) != 0)
                    loops.Add(simple);
            }
            return loops;
        }

        private static double Turn(double back, double angle)
        {
            var turn = back - angle;
            while (turn <= 0)
                turn += 2 * Math.PI;
            return turn;
        }

        private static List<IntPoint> WithoutCollinear(List<IntPoint> loop)
        {
            var result = new List<IntPoint>(loop);
            for (var i = 0; i < result.Count && result.Count >= 3;)
            {
                IntPoint p = result[(i + result.Count - 1) % result.Count], c = result[i], n = result[(i + 1) % result.Count];
                if (Cross(c.X - p.X, c.Y - p.Y, n.X - c.X, n.Y - c.Y) == 0)
                    result.RemoveAt(i);
                else
                    i++;
            }
            return result;
        }
    }
}
