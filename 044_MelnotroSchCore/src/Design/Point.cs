using System;
using rt_basic;

namespace Melnotro.Sch.Core.Design
{
    /// <summary>
    /// A point of the schematic plane in schematic coordinates. Points order by X, then by Y.
    /// </summary>
    public struct Point : IEquatable<Point>, IComparable<Point>
    {
        public static readonly Point Empty = new Point(0, 0);

        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public Point MoveBy(int dx, int dy) => new Point(X + dx, Y + dy);

        /// <summary>The vector from b to a.</summary>
        public static Point Diff(Point a, Point b) => new Point(a.X - b.X, a.Y - b.Y);

        public AngleType GetAngleType(Point other)
        {
            if (Y == other.Y)
            {
                return AngleType.eDeg0;
            }

            return X == other.X ? AngleType.eDeg90 : AngleType.eOther;
        }

        /// <summary>Angle of the line to the other point, in degrees from the X axis.</summary>
        public double GetAngle(Point other) => Math.Atan2(other.Y - Y, other.X - X) * 180.0 / Math.PI;

        public int CompareTo(Point other)
        {
            int result = X.CompareTo(other.X);
            return result != 0 ? result : Y.CompareTo(other.Y);
        }

        public bool Equals(Point other) => X == other.X && Y == other.Y;

        public override bool Equals(object obj) => obj is Point other && Equals(other);

        public override int GetHashCode() => unchecked((X * 397) ^ Y);

        public static bool operator ==(Point a, Point b) => a.Equals(b);

        public static bool operator !=(Point a, Point b) => !a.Equals(b);

        public override string ToString() => $"({X}, {Y})";
    }
}
