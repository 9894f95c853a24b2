using System.Collections.Generic;
using System.Drawing;
using Melnotro.GeometryMaker;
using rt_basic;
using Rt_Schematic;
using System;

namespace Melnotro.Sch.Painter.Extensions
{
	public static class Utils
	{
		#region MathUtils

		/// <summary>
		/// Apply offset for all points in the list
		/// </summary>
		/// <param name="list">List of Point.</param>
		/// <param name="x">Offset in X direction.</param>
		/// <param name="y">Offset in Y direction.</param>
		public static void PointListMoveBy(this List<Point> list, int x, int y)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// The list is changed in place; Point is a struct, so the element must be
				// reassigned.
				list[i] = new Point(list[i].X + x, list[i].Y + y);
			}
		}

		/// <summary>
		/// Mirror all points in the list horizontally.
		/// </summary>
		/// <param name="list">List of Point.</param>
		/// <param name="x">Crossing axis (Y axis for example).</param>
		public static void PointListMirrorVert(this List<Point> list, int x)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// This reflects X across the vertical line at x. For example, with x = 10, X = 13
				// becomes 7. Y is unchanged.
				list[i] = new Point(x - (list[i].X - x), list[i].Y);
			}
		}

		/// <summary>
		/// Create rectangle from two points
		/// </summary>
		/// <param name="x1">X1.</param>
		/// <param name="y1">Y1.</param>
		/// <param name="x2">X2.</param>
		/// <param name="y2">Y2.</param>
		/// <returns>Rectangle with minimal required size.</returns>
		public static Rectangle RectangleFromPoints(int x1, int y1, int x2, int y2)
		{
			// The two corners may come in any order; for (5,2) and (1,8) the result is X 1, Y 2,
			// Width 4, Height 6.
			return new Rectangle(
				Math.Min(x1, x2),
				Math.Min(y1, y2),
				MathAbs(x1 - x2),
				MathAbs(y1 - y2));
		}

		/// <summary>
		/// The absolute value of int.MinValue would produce out of bounds error
		/// because +int.MinValue is greater than int.MaxValue. In that case
		/// int.MaxValue is returned instead.
		/// </summary>
		/// <param name="value">Value to work with.</param>
		/// <returns>Absolute value of argument.</returns>
		public static int MathAbs(this int value)
		{
			// Math.Abs would throw OverflowException for int.MinValue, so the result is clamped to
			// int.MaxValue, which is one less than the true value.
			if (value == int.MinValue)
			{
				return int.MaxValue;
			}
			return Math.Abs(value);
		}

		/// <summary>
		/// Calculate the new coordinates of point around the cerain coordinate system axis.
		/// </summary>
		/// <param name="source">Source point.</param>
		/// <param name="rotation">Coordinate system transformation angles</param>
		/// <param name="center">Transformation center</param>
		public static Point PointRotatedAroundPoint(Point source, TRotationBy90 rotation, Point center)
		{
			// The point is translated so the center is the origin, rotated, then translated back.
			int tempX = source.X - center.X;
			int tempY = source.Y - center.Y;

			int tempX1 = tempX;
			int tempY1 = tempY;

			switch (rotation)
			{
				// (x,y) becomes (-y,x), a counter-clockwise quarter turn when Y grows upward. For
				// example, (1,0) becomes (0,1).
				case TRotationBy90.R90:
					{
						tempX1 = -tempY;
						tempY1 = tempX;
						break;
					}
				case TRotationBy90.R180:
					{
						tempX1 = -tempX;
						tempY1 = -tempY;
						break;
					}
				case TRotationBy90.R270:
					{
						tempX1 = tempY;
						tempY1 = -tempX;
						break;
					}
			}

			// An unlisted rotation leaves the offset unchanged, so the source point comes back as
			// is.
			return new Point(center.X + tempX1, center.Y + tempY1);
		}

		/// <summary>
		/// Calculate the new coordinates of point around the certain coordinate system axis.
		/// </summary>
		/// <param name="point">Source point.</param>
		/// <param name="angle">Coordinate system transformation angles</param>
		/// <returns>An transformed point.</returns>
		public static Point RotatePointBy90(Point point, TRotationBy90 angle)
		{
			switch (angle)
			{
				case TRotationBy90.R0:
					{
						return point;
					}
				case TRotationBy90.R90:
					{
						// This rotates about the origin and uses the same mapping as
						// PointRotatedAroundPoint.
						return new Point(-point.Y, point.X);
					}
				case TRotationBy90.R180:
					{
						return new Point(-point.X, -point.Y);
					}
				case TRotationBy90.R270:
					{
						return new Point(point.Y, -point.X);
					}

				default:
					{
						return point;
					}
			}
		}

		/// <summary>
		/// Calculate the new coordinates of point around the certain coordinate system axis.
		/// </summary>
		/// <param name="list">List or source points.</param>
		/// <param name="x">Offset in X direction.</param>
		/// <param name="y">Offset in Y direction.</param>
		/// <param name="angle">Coordinate system transformation angles</param>
		public static void PointListRotate(this List<Point> list, int x, int y, TRotationBy90 angle)
		{
			// Moving is skipped when the pivot is the origin, because both passes would do
			// nothing.
			if (x != 0 || y != 0)
			{
				PointListMoveBy(list, -x, -y);
			}

			// Rotation is about the origin, so it must come between the two moves to pivot about
			// (x,y).
			for (int i = 0; i < list.Count; i++)
			{
				list[i] = RotatePointBy90(list[i], angle);
			}

			if (x != 0 || y != 0)
			{
				PointListMoveBy(list, x, y);
			}
		}

		public static float MiddleAngle(float ang1, float ang2)
		{
			// If the angles wrap past zero, the plain average points the opposite way. For
			// example, 350 and 10 average to 180; adding 180 gives 360. The result may exceed 360.
			if(ang2 > ang1)
            {
				return (ang1 + ang2) / 2;
            }

			// if ang2 <= ang1
			return ((ang1 + ang2) / 2) + 180;
		}
		#endregion

		#region GeometryUtils

		// geometry utility functions, part of these are in geometry utils in GeometryMaker project
		public static int GetDistanceBetweenLocations(Point p1, Point p2)
		{
			// Distances are rounded to whole units, so nearby candidates can tie.
			return (int)Math.Round(Math.Sqrt(GeometryUtils.Sqr(p1.X - p2.X) + GeometryUtils.Sqr(p1.Y - p2.Y)));
		}

		public static Point GetClosestCornerFromPoint(Point point, Rectangle rect)
		{
			int value1 = Utils.GetDistanceBetweenLocations(point, new Point(rect.Left, rect.Bottom));
			int value2 = Utils.GetDistanceBetweenLocations(point, new Point(rect.Left, rect.Top));
			int value3 = Utils.GetDistanceBetweenLocations(point, new Point(rect.Right, rect.Top));
			int value4 = Utils.GetDistanceBetweenLocations(point, new Point(rect.Right, rect.Bottom));
			// On ties the first match wins, in the order left-bottom, left-top, right-top, then
			// right-bottom.
			int min = Math.Min(Math.Min(Math.Min(value1, value2), value3), value4);

			if (min == value1)
			{
				// left-bottom
				return new Point(rect.Left, rect.Bottom);
			}

			if (min == value2)
			{
				// left-top
				return new Point(rect.Left, rect.Top);
			}

			if (min == value3)
			{
				// right-top
				return new Point(rect.Right, rect.Top);
			}

			// right - bottom
			return new Point(rect.Right, rect.Bottom);
		}

		public static void GetClosestCorners(Rectangle rect1, Rectangle rect2, out Point loc1, out Point loc2)
		{
			// These values are always overwritten below; they exist only because out parameters
			// must be assigned.
			loc1 = new Point(0, 0);
			loc2 = new Point(0, 0);

			// Each corner of rect1 is paired with its nearest corner of rect2, and the overall
			// closest pair wins. Ties go to the earlier corner.
			Point point1 = new Point(rect1.Left, rect1.Bottom); // left-bottom
			Point closest1 = GetClosestCornerFromPoint(point1, rect2);
			int dest1 = GetDistanceBetweenLocations(closest1, point1);

			point1.X = rect1.Left;
			point1.Y = rect1.Top; // left-top
			Point closest2 = GetClosestCornerFromPoint(point1, rect2);
			int dest2 = GetDistanceBetweenLocations(closest2, point1);

			point1.X = rect1.Right;
			point1.Y = rect1.Top; // right-top
			Point closest3 = GetClosestCornerFromPoint(point1, rect2);
			int dest3 = GetDistanceBetweenLocations(closest3, point1);

			point1.X = rect1.Right;
			point1.Y = rect1.Bottom; // right-bottom
			Point closest4 = GetClosestCornerFromPoint(point1, rect2);
			int dest4 = GetDistanceBetweenLocations(closest4, point1);

			int minDest = Math.Min(Math.Min(Math.Min(dest1, dest2), dest3), dest4);

			if (minDest == dest1)
			{
				// left-bottom
				loc1 = new Point(rect1.Left, rect1.Bottom);
				loc2 = closest1;
			}
			else if (minDest == dest2)
			{
				// left-top
				loc1 = new Point(rect1.Left, rect1.Top);
				loc2 = closest2;
			}
			else if (minDest == dest3)
			{
				// right-top
				loc1 = new Point(rect1.Right, rect1.Top);
				loc2 = closest3;
			}
			else
			{
				// right - bottom
				loc1 = new Point(rect1.Right, rect1.Bottom);
				loc2 = closest4;
			}
		}

		public static bool FloatEqual(float f1, float f2)
		{
			// This is an absolute tolerance, so it suits small magnitudes only.
			return Math.Abs(f1 - f2) < 0.00001f;
		}

		public static float Degrees(float radians)
		{
			// For example, pi / 2 radians gives 90.
			return (float)(radians * (180.0 / Math.PI));
		}

		public static Point GetLocationFromAngle(Point center, int radius, float angle)
		{
			double rad = GeometryUtils.Radian(angle);

			Point result = new Point
			{
				X = (int)Math.Round(center.X + radius * Math.Cos(rad)),
				Y = (int)Math.Round(center.Y + radius * Math.Sin(rad))
			};

			return result;
		}

		public static float GetAngleFromLocations(Point center, Point anglePoint)
		{
			float angle = 0;

			// A point at the center has no direction, so zero is returned.
			if (FloatEqual(center.X, anglePoint.X) && FloatEqual(center.Y, anglePoint.Y))
			{
				return angle;
			}

			// Vertical and horizontal cases are handled first so the Atan division below never
			// divides by zero.
			if (FloatEqual(center.X, anglePoint.X))
			{
				if (anglePoint.Y > center.Y)
				{
					angle = 90;
				}
				else
				{
					angle = 270;
				}
			}
			else if (FloatEqual(center.Y, anglePoint.Y))
			{
				if (anglePoint.X > center.X)
				{
					angle = 0;
				}
				else
				{
					angle = 180;
				}
			}
			else
			{
				// Atan only covers -90 to 90 degrees, so the quadrant adjustments below shift the
				// result into the range 0 to 360.
				float alpha = Degrees((float)Math.Atan((double)(anglePoint.Y - center.Y) / (double)(anglePoint.X - center.X)));

				if ((anglePoint.X > center.X) && (anglePoint.Y > center.Y))
				{
				}
				else if ((anglePoint.X > center.X) && (anglePoint.Y < center.Y))
				{
					// For example, an Atan result of -30 in the fourth quadrant becomes 330.
					alpha = 360 + alpha;
				}
				else if ((anglePoint.X < center.X) && (anglePoint.Y > center.Y))
				{
					// In the second and third quadrants, Atan loses the sign of X, so adding 180
					// restores it. For example, (-1,1) gives -45, which becomes 135.
					alpha = 180 + alpha;
				}
				else if ((anglePoint.X < center.X) && (anglePoint.Y < center.Y))
				{
					alpha = 180 + alpha;
				}

				angle = alpha;
			}

			return angle;
		}

		public static bool LocationsEqual(this TLocation loc1, TLocation loc2)
		{
			return (loc1.X == loc2.X) && (loc1.Y == loc2.Y);
		}

		#endregion
	}
}
