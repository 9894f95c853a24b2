// Stand-in for Teigha: points, vectors, extents and circular arcs.
using System;

namespace Teigha.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>A counter-clockwise arc: from StartPoint at StartAngle to EndPoint at EndAngle (radians).</summary>
    public class CircularArc3d
    {
        internal CircularArc3d(Point3d center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public Point3d Center { get; }
        public double Radius { get; }
        public double StartAngle { get; }
        public double EndAngle { get; }
        public Point3d StartPoint => At(StartAngle);
        public Point3d EndPoint => At(EndAngle);

        private Point3d At(double angle) => new Point3d(Center.X + Radius * Math.Cos(angle), Center.Y + Radius * Math.Sin(angle), Center.Z);
    }
}

namespace Teigha.DatabaseServices
{
    using Teigha.Geometry;

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }

        internal static Extents3d? Of(params Point3d[] points)
        {
            if (points.Length == 0)
                return null;
            double x0 = double.MaxValue, y0 = double.MaxValue, z0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue, z1 = double.MinValue;
            foreach (var p in points)
            {
                x0 = Math.Min(x0, p.X); y0 = Math.Min(y0, p.Y); z0 = Math.Min(z0, p.Z);
                x1 = Math.Max(x1, p.X); y1 = Math.Max(y1, p.Y); z1 = Math.Max(z1, p.Z);
            }
            return new Extents3d(new Point3d(x0, y0, z0), new Point3d(x1, y1, z1));
        }
    }
}

namespace Teigha.Colors
{
    public class Color
    {
        private Color(System.Drawing.Color value)
        {
            ColorValue = value;
        }

        public System.Drawing.Color ColorValue { get; }

        public static Color FromColor(System.Drawing.Color value) => new Color(value);
    }
}

namespace Teigha.GraphicsInterface
{
    public class FontDescriptor
    {
        public FontDescriptor(string typeFace, bool bold, bool italic, int characterSet, int pitchAndFamily)
        {
            TypeFace = typeFace;
            Bold = bold;
            Italic = italic;
        }

        public string TypeFace { get; }
        public bool Bold { get; }
        public bool Italic { get; }
    }
}

namespace Teigha.Runtime
{
    /// <summary>The stand-in needs no runtime set up: this only marks its lifetime.</summary>
    public class Services : System.IDisposable
    {
        public void Dispose()
        {
        }
    }
}
