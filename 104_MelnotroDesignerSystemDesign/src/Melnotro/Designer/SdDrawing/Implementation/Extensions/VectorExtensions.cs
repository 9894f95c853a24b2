using System.Windows;

namespace Melnotro.Designer.SdDrawing.Implementation.Extensions
{
    /// <summary>Vector and point helpers of the drawing geometry (angles in radians unless named degrees).</summary>
    public static class VectorExtensions
    {
        /// <summary>The result of an operation that has no direction (NaN components).</summary>
        public static readonly Vector UndefinedVector = new Vector(double.NaN, double.NaN);

        public static Point GetMiddlePoint(this Point point1, Point point2)
            => Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers.PointHelper.MiddlePoint(point1, point2);

        /// <summary>The unit vector halfway between two directions, or <see cref="UndefinedVector"/> when they are opposite.</summary>
        public static Vector GetMiddleNormal(this Vector vector1, Vector vector2)
        {
            var sum = vector1 + vector2;
            if (sum.Length < 1e-12)
                return UndefinedVector;
            sum.Normalize();
            return sum;
        }

        public static bool IsZero(this Vector vector, double tolerance = 1e-9)
            => System.Math.Abs(vector.X) <= tolerance && System.Math.Abs(vector.Y) <= tolerance;

        public static bool IsHorizontal(this Vector vector, double tolerance = 1e-9)
            => System.Math.Abs(vector.Y) <= tolerance && System.Math.Abs(vector.X) > tolerance;

        public static bool IsVertical(this Vector vector, double tolerance = 1e-9)
            => System.Math.Abs(vector.X) <= tolerance && System.Math.Abs(vector.Y) > tolerance;

        public static double ToRadians(this double degrees) => degrees * System.Math.PI / 180;

        public static double ToDegrees(this double radians) => radians * 180 / System.Math.PI;

        /// <summary>The vector turned counter-clockwise by <paramref name="radians"/>, scaled to <paramref name="length"/> when given.</summary>
        public static Vector RotateCounterClockwise(this Vector vector, double radians, double? length = null)
        {
            double cos = System.Math.Cos(radians), sin = System.Math.Sin(radians);
            var rotated = new Vector(vector.X * cos - vector.Y * sin, vector.X * sin + vector.Y * cos);
            if (length.HasValue && rotated.Length > 0)
                rotated *= length.Value / rotated.Length;
            return rotated;
        }

        /// <summary>The point turned by <paramref name="angleDegrees"/> (counter-clockwise) around <paramref name="center"/>.</summary>
        public static Point Rotate(this Point point, double angleDegrees, Point center)
            => center + (point - center).RotateCounterClockwise(angleDegrees.ToRadians());

        /// <summary>True when the point lies within <paramref name="delta"/> of the segment from start to end.</summary>
        public static bool IsPointOnEdge(this Point point, Point start, Point end, double delta)
        {
            var edge = end - start;
            var lengthSquared = edge.LengthSquared;
            var t = lengthSquared < 1e-24 ? 0 : System.Math.Max(0, System.Math.Min(1, Vector.Multiply(point - start, edge) / lengthSquared));
            return (point - (start + edge * t)).Length <= delta;
        }

        /// <summary>True when the points are farther apart than the tolerance.</summary>
        public static bool HasDistance(this Point point, Point other, double tolerance)
            => (point - other).Length > tolerance;

        /// <summary>The signed length of (point - zeroPoint) along the axis.</summary>
        public static double ProjectionOnAxis(this Point point, Vector axis, Point zeroPoint)
            => axis.Length < 1e-12 ? 0 : Vector.Multiply(point - zeroPoint, axis) / axis.Length;

        /// <summary>The foot of the perpendicular from the point to the line through two points.</summary>
        public static Point NearestPointOnLine(this Point point, Point linePoint1, Point linePoint2)
        {
            var direction = linePoint2 - linePoint1;
            var lengthSquared = direction.LengthSquared;
            if (lengthSquared < 1e-24)
                return linePoint1;
            return linePoint1 + direction * (Vector.Multiply(point - linePoint1, direction) / lengthSquared);
        }

        /// <summary>The vector turned a quarter counter-clockwise (to the left; up is +Y as in Vectors).</summary>
        public static Vector OrthogonalLeft(this Vector vector) => new Vector(-vector.Y, vector.X);

        /// <summary>The vector turned a quarter clockwise (to the right; up is +Y as in Vectors).</summary>
        public static Vector OrthogonalRight(this Vector vector) => new Vector(vector.Y, -vector.X);

        /// <summary>The counter-clockwise angle in radians, 0 up to 2 pi, that turns <paramref name="from"/> onto the vector.</summary>
        public static double GetAngleCcw(this Vector vector, Vector from)
        {
            var angle = System.Math.Atan2(from.X * vector.Y - from.Y * vector.X, from.X * vector.X + from.Y * vector.Y);
            return angle < 0 ? angle + 2 * System.Math.PI : angle;
        }

        public static bool IsUp(this Vector vector) => vector.IsVertical() && vector.Y > 0;

        public static bool IsDown(this Vector vector) => vector.IsVertical() && vector.Y < 0;

        public static bool IsLeft(this Vector vector) => vector.IsHorizontal() && vector.X < 0;

        public static bool IsRight(this Vector vector) => vector.IsHorizontal() && vector.X > 0;

        public static Vector ToVector(this Size size) => new Vector(size.Width, size.Height);

        /// <summary>The vector with both components rounded to whole numbers.</summary>
        public static Vector ToRound(this Vector vector) => new Vector(System.Math.Round(vector.X), System.Math.Round(vector.Y));

        /// <summary>
        /// The unit vector of the axis nearest to the vector's direction (e.g. (3, 0.1) gives (1, 0)); the zero vector
        /// when the vector is not longer than the tolerance.
        /// </summary>
        public static Vector ToOrthoNormalized(this Vector vector, double tolerance)
        {
            if (vector.Length <= tolerance)
                return new Vector();
            return System.Math.Abs(vector.X) >= System.Math.Abs(vector.Y)
                ? new Vector(System.Math.Sign(vector.X), 0)
                : new Vector(0, System.Math.Sign(vector.Y));
        }
    }
}
