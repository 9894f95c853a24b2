/*
 * Angle and point helpers in degrees, used for circles, ellipses and arcs, plus bounding-box,
 * distance and midpoint helpers. CalcArcBounds combines the ellipse point function, the angle
 * range test and the point bounds. It takes the arc's endpoints and adds each axis extreme (0, 90,
 * 180, 270) that the sweep passes, since a bounding box's edges can only lie at those points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
	public static class GeometryUtils
	{
		/// <summary>
		/// Repeatedly adds or subtracts 360: 725 becomes 5 and -30 becomes 330. Exactly 360 stays
		/// 360, because the loop only runs while the value is above 360.
		/// </summary>
		public static float NormalizeAngle(float angle)
		{
			float nm = angle;

			while (nm > 360)
				nm -= 360;

			while (nm < 0)
				nm += 360;

			return nm;
		}

		public static double NormalizeAngle(double angle)
		{
			double nm = angle;

			while (nm > 360)
				nm -= 360;

			while (nm < 0)
				nm += 360;

			return nm;
		}

		/// <summary>
		/// Angle in degrees; the point lies at the radius along that direction from (x, y).
		/// </summary>
		public static PointF GetPointFromAngle(float x, float y, float radius, float angle)
		{
			return new PointF
			{
				X = (float)(x + radius * Math.Cos(Radian(angle))),
				Y = (float)(y + radius * Math.Sin(Radian(angle)))
			};
		}

		public static Point GetPointFromAngle(int x, int y, int radius, float angle)
		{
			return new Point
			{
				X = (int)Math.Round((x + radius * Math.Cos(Radian(angle)))),
				Y = (int)Math.Round((y + radius * Math.Sin(Radian(angle))))
			};
		}

		/// <summary>
		/// When a and b normalise to the same angle, the wrap branch holds for every n, so the
		/// range counts as the full circle.
		/// </summary>
		private static bool IsBetween(float a, float b, float n)
		{
			// In order to normalize these angles, they must be
			// between 0 and 360. The complicated formula uses
			// the sign of the angle to make negative angles
			// correspond to their positive coterminal angle, so
			//      -10 = 350
			// and  -100 = 260
			n = (360 + (n % 360)) % 360;
			a = (360 + (a % 360)) % 360;
			b = (360 + (b % 360)) % 360;

			if (a < b)
			{
				// '[][]' ie   |---A=======B-------|
				return a <= n && n <= b;
			}
			else
			{
				// ']['       |==B------A========|
				return a <= n || n <= b;
			}
		}

		/// <summary>
		/// An empty array gives an all-zero rectangle. Otherwise the result is (minX, minY, maxX,
		/// maxY) in RawRectangleF's left, top, right, bottom order.
		/// </summary>
		public static RawRectangleF CalcPointsBounds(RawVector2[] points)
		{
			if (points.Length == 0)
			{
				return new RawRectangleF();
			}
			float x1 = points[0].X;
			float y1 = points[0].Y;
			float x2 = x1;
			float y2 = y1;
			for (int i = 1; i < points.Length; i++)
			{
				x1 = Math.Min(x1, points[i].X);
				y1 = Math.Min(y1, points[i].Y);
				x2 = Math.Max(x2, points[i].X);
				y2 = Math.Max(y2, points[i].Y);
			}

			return new RawRectangleF(x1, y1, x2, y2);
		}

		public static Point GetPointFromAngleForEllipse(float x, float y, float radius, float secondaryRadius, float angle)
		{
			var result =  GetRawVector2FromAngleForEllipse(x, y, radius, secondaryRadius, angle);
			// The int casts truncate toward zero instead of rounding.
			return new Point((int)result.X, (int)result.Y);
		}

		public static float Sqr(float x)
		{
			return x * x;
		}

		/// <summary>
		/// Uses the polar form of an ellipse, r = 1 / √(cos²/a² + sin²/b²), so the point is where
		/// the ray at that angle meets the ellipse. Example: a = 2, b = 1 at 90° gives r = 1 and
		/// the point (x, y + 1).
		/// </summary>
		public static RawVector2 GetRawVector2FromAngleForEllipse(float x, float y, float radius, float secondaryRadius, float angle)
		{
			// A zero radius would divide by zero below, so the centre is returned instead.
			if (radius == 0 || secondaryRadius == 0)
			{
				return new RawVector2(x, y);
			}
			float phi = Radian(angle);
			float cos = (float) Math.Cos(phi);
			float sin = (float) Math.Sin(phi);
			var norm = Math.Sqrt(1 / (GeometryUtils.Sqr(cos / radius) + GeometryUtils.Sqr(sin / secondaryRadius)));
			return new RawVector2((float)(x + norm * cos),
				(float)(y + norm * sin));
		}

		public static float Radian(float angle)
		{
			return (float)(angle * Math.PI / 180);
		}

		public static double Radian(double angle)
		{
			return angle * Math.PI / 180;
		}

		/// <summary>
		/// width and height are passed straight through as the ellipse's two radii.
		/// </summary>
		public static RawRectangleF CalcArcBounds(float x, float y, float width, float height, float startAngle, float endAngle)
		{
			var points = new List<RawVector2>() { GeometryUtils.GetRawVector2FromAngleForEllipse(x, y, width, height, startAngle), GeometryUtils.GetRawVector2FromAngleForEllipse(x, y, width, height, endAngle) };
			var angles = new float[] { 0, 90, 180, 270 };
			foreach (var angle in angles)
			{
				if (IsBetween(startAngle, endAngle, angle))
				{
					points.Add(GeometryUtils.GetRawVector2FromAngleForEllipse(x, y, width, height, angle));
				}
			}
			return CalcPointsBounds(points.ToArray());
		}

		public static double CalculateDistance(Point point1, Point point2)
		{
			if (point1.X == point2.X)
			{
				return Math.Abs(point1.Y - point2.Y);
			}
			if (point1.Y == point2.Y)
			{
				return Math.Abs(point1.X - point2.X);
			}
			// The differences are cast to double before squaring so large coordinates do not
			// overflow int.
			return Math.Sqrt((double)(point2.X - point1.X) * (point2.X - point1.X) + (double)(point2.Y - point1.Y) * (point2.Y - point1.Y));
		}

		/// <summary>
		/// Halves with integer division, so the result truncates: (0, 0) and (3, 5) give (1, 2).
		/// </summary>
		public static Point CalculateCenter(Point point1, Point point2)
		{
			Point point = new Point();
			if (point1.X == point2.X)
			{
				point.X = point1.X;
				point.Y = Math.Min(point1.Y, point2.Y) + Math.Abs(point1.Y - point2.Y) / 2;
			}
			else if (point1.Y == point2.Y)
			{
				point.X = Math.Min(point1.X, point2.X) + Math.Abs(point1.X - point2.X) / 2;
				point.Y = point1.Y;
			}
			else
			{
				point.X = Math.Min(point1.X, point2.X) + Math.Abs(point1.X - point2.X) / 2;
				point.Y = Math.Min(point1.Y, point2.Y) + Math.Abs(point1.Y - point2.Y) / 2;
			}
			return point;
		}
	}
}
