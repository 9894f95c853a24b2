// Stand-in for Triangle.NET: the polygon (contours and holes) handed to the mesher.
using System.Collections.Generic;
using System.Linq;

namespace TriangleNet.Geometry
{
    public class Vertex
    {
        public Vertex(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public class Polygon
    {
        internal readonly List<(List<Vertex> Points, bool Hole)> Contours = new List<(List<Vertex>, bool)>();

        /// <summary>The marker and convex flag change nothing in the stand-in's triangulation.</summary>
        public void AddContour(IEnumerable<Vertex> points, int marker, bool hole, bool convex)
        {
            Contours.Add((points.ToList(), hole));
        }
    }
}
