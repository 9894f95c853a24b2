// Stand-in for the LibTessDotNet tessellator: triangulates each closed contour by ear clipping.
using System;
using System.Collections.Generic;

namespace LibTessDotNet.Double
{
    public struct Vec3
    {
        public double X, Y, Z;
    }

    public struct ContourVertex
    {
        public Vec3 Position;
        public object Data;
    }

    public enum WindingRule
    {
        EvenOdd,
        NonZero,
        Positive,
        Negative,
        AbsGeqTwo
    }

    public enum ElementType
    {
        Polygons,
        ConnectedPolygons,
        BoundaryContours
    }

    /// <summary>
    /// Each contour is cut into triangles on its own (contours are not merged, so holes are not cut
    /// out); the winding rule keeps contours of positive, negative or any orientation. Only
    /// triangles (polySize 3) are produced.
    /// </summary>
    public class Tess
    {
        private readonly List<ContourVertex[]> contours = new List<ContourVertex[]>();

        public ContourVertex[] Vertices { get; private set; }
        public int VertexCount { get; private set; }
        public int[] Elements { get; private set; }
        public int ElementCount { get; private set; }

        public void AddContour(ContourVertex[] vertices)
        {
            contours.Add(vertices);
        }

        public void Tessellate(WindingRule windingRule, ElementType elementType, int polySize)
        {
            if (polySize != 3 || elementType != ElementType.Polygons)
                throw new NotSupportedException("Only triangles are produced.");
            var vertices = new List<ContourVertex>();
            var elements = new List<int>();
            foreach (var contour in contours)
            {
                var area = Area(contour);
                if (area == 0 || windingRule == WindingRule.Positive && area < 0 || windingRule == WindingRule.Negative && area > 0 || windingRule == WindingRule.AbsGeqTwo)
                    continue;
                var first = vertices.Count;
                vertices.AddRange(contour);
                var ring = new List<int>();
                for (var i = 0; i < contour.Length; i++)
                    ring.Add(area > 0 ? i : contour.Length - 1 - i);
                while (ring.Count > 3)
                {
                    var cut = false;
                    for (var i = 0; i < ring.Count && !cut; i++)
                    {
                        int a = ring[(i + ring.Count - 1) % ring.Count], b = ring[i], c = ring[(i + 1) % ring.Count];
                        if (Cross(contour[a], contour[b], contour[c]) <= 0 || ring.Exists(p => p != a && p != b && p != c && Inside(contour[p], contour[a], contour[b], contour[c])))
                            continue;
                        elements.AddRange(new[] { first + a, first + b, first + c });
                        ring.RemoveAt(i);
                        cut = true;
                    }
                    if (!cut)
                        break;
                }
                if (ring.Count == 3)
                    elements.AddRange(new[] { first + ring[0], first + ring[1], first + ring[2] });
            }
            Vertices = vertices.ToArray();
            VertexCount = Vertices.Length;
            Elements = elements.ToArray();
            ElementCount = Elements.Length / 3;
            contours.Clear();
        }

        private static double Area(ContourVertex[] contour)
        {
            double a = 0;
            for (int i = 0, j = contour.Length - 1; i < contour.Length; j = i++)
                a += contour[j].Position.X * contour[i].Position.Y - contour[i].Position.X * contour[j].Position.Y;
            return a / 2;
        }

        private static double Cross(ContourVertex a, ContourVertex b, ContourVertex c)
        {
            return (b.Position.X - a.Position.X) * (c.Position.Y - a.Position.Y) - (b.Position.Y - a.Position.Y) * (c.Position.X - a.Position.X);
        }

        private static bool Inside(ContourVertex p, ContourVertex a, ContourVertex b, ContourVertex c)
        {
            return Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0;
        }
    }
}
