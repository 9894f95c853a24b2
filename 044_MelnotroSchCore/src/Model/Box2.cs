/*
 * Axis-aligned integer rectangle given by Min and Max corners, with containment, intersection,
 * growth and value equality.
 */
using System;

using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Model
{
	public class Box2 : IEquatable<Box2>
	{
		/// <summary>
		/// Corners are stored as given, with no reordering.
		/// </summary>
		public Box2(int minX, int minY, int maxX, int maxY)
		{
			Min = new Point(minX, minY);
			Max = new Point(maxX, maxY);
		}

		/// <summary>
		/// Sorts each axis so that Min holds the smaller values: (5,1) and (2,4) give Min (2,1) and
		/// Max (5,4). The given points are kept only when p1 is strictly smaller on both axes.
		/// </summary>
		public Box2(Point p1, Point p2)
		{
			bool reordered = false;

			int minX, maxX;
			if (p1.X < p2.X)
			{
				minX = p1.X;
				maxX = p2.X;
			}
			else
			{
				minX = p2.X;
				maxX = p1.X;
				reordered = true;
			}

			int minY, maxY;
			if (p1.Y < p2.Y)
			{
				minY = p1.Y;
				maxY = p2.Y;
			}
			else
			{
				minY = p2.Y;
				maxY = p1.Y;
				reordered = true;
			}

			if (reordered)
			{
				Min = new Point(minX, minY);
				Max = new Point(maxX, maxY);
			}
			else
			{
				Min = p1;
				Max = p2;
			}
		}

		public Point Min
		{
			get;
		}

		public Point Max
		{
			get;
		}

		/// <summary>
		/// Strict: a point on an edge is not contained, whereas Intersect(Point) counts edges.
		/// </summary>
		public bool Contains(Point point)
		{
			return Min.X < point.X && Max.X > point.X && Min.Y < point.Y && Max.Y > point.Y;
		}

		public bool Contains(Box2 other)
		{
			return Min.X < other.Min.X && Max.X > other.Max.X && Min.Y < other.Min.Y && Max.Y > other.Max.Y;
		}

		public bool Intersect(Box2 other)
		{
			return Min.X <= other.Max.X && Max.X >= other.Min.X
				&& Min.Y <= other.
				Max.Y && Max.Y >= other.Min.Y;
		}

		public bool Intersect(Point point)
		{
			return Min.X <= point.X && Max.X >= point.X && Min.Y <= point.Y && Max.Y >= point.Y;
		}
		
		public override bool Equals(object obj)
		{
			if (obj is Box2 box)
			{
				return Equals(box);
			}

			return false;
		}

		public bool Equals(Box2 other)
		{
			return other != null
				&& Min.Equals(other.Min)
				&& Max.Equals(other.Max);
		}

		public override int GetHashCode()
		{
			// Multiplication binds tighter than XOR, so this is (Min hash * 397) ^ Max hash.
			return Min.GetHashCode() * 397 ^ Max.GetHashCode();
		}

		/// <summary>
		/// Grows every side by vector. A negative value shrinks the box, and the Point constructor
		/// re-sorts the corners if they cross. Zero returns this same instance.
		/// </summary>
		public Box2 Extend(int vector)
		{
			if (vector == 0)
			{
				return this;
			}

			return new Box2(new Point(Min.X - vector, Min.Y - vector), new Point(Max.X + vector, Max.Y + vector));
		}
	}
}
