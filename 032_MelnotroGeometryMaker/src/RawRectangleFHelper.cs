/*
 * Rectangle helpers for RawRectangleF's left, top, right and bottom fields: union, intersection,
 * overlap and containment tests, and rounding to a GDI+ Rectangle. The two tests order Top and
 * Bottom before comparing, so rectangles with either vertical orientation work, while Left is
 * assumed to be no greater than Right.
 */
using System;
using System.Drawing;

using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
	public static class RawRectangleFHelper
	{
		
		public static RawRectangleF Union(RawRectangleF one, RawRectangleF two)
		{
			return new RawRectangleF()
			{
				Left = Math.Min(one.Left, two.Left),
				Right = Math.Max(one.Right, two.Right),
				Top = Math.Min(one.Top, two.Top),
				Bottom = Math.Max(one.Bottom, two.Bottom)
			};
		}

		/// <summary>
		/// When the inputs do not overlap, the result has Left greater than Right or Top greater
		/// than Bottom.
		/// </summary>
		public static RawRectangleF Intersect(RawRectangleF one, RawRectangleF two)
		{
			return new RawRectangleF()
			{
				Left = Math.Max(one.Left, two.Left),
				Right = Math.Min(one.Right, two.Right),
				Top = Math.Max(one.Top, two.Top),
				Bottom = Math.Min(one.Bottom, two.Bottom)
			};
		}

		public static bool IsIntersect(this RawRectangleF one, RawRectangleF two)
		{
			// Edges that only touch still count as intersecting.
			if (one.Left > two.Right || two.Left > one.Right)
			{
				return false;
			}

			float oneTop = Math.Min(one.Top, one.Bottom);
			float oneBottom = Math.Max(one.Top, one.Bottom);

			float twoTop = Math.Min(two.Top, two.Bottom);
			float twoBottom = Math.Max(two.Top, two.Bottom);

			if (oneTop > twoBottom || twoTop > oneBottom)
				return false;

			return true;
		}

		/// <summary>
		/// Containment is inclusive, so a rectangle includes itself.
		/// </summary>
		public static bool IsInclude(RawRectangleF large, RawRectangleF small)
		{
			if (large.Left > small.Left || small.Right > large.Right)
				return false;

			float oneTop = Math.Min(large.Top, large.Bottom);
			float oneBottom = Math.Max(large.Top, large.Bottom);

			float twoTop = Math.Min(small.Top, small.Bottom);
			float twoBottom = Math.Max(small.Top, small.Bottom);

			if (oneTop > twoTop || oneBottom < twoBottom)
				return false;

			return true;
		}

		// WARNING: Conversion of float values to int should be avoided. Use DirectX AA or convertK to GDI DrawPath.
		public static Rectangle ToRectangle(this RawRectangleF rect)
		{
			// Position and size are rounded separately with Math.Round, which rounds halves to
			// even, so Left 0.5 becomes 0.
			return new Rectangle((int)Math.Round(rect.Left), (int)Math.Round(rect.Top), (int)Math.Round(rect.Right - rect.Left), (int)Math.Round(rect.Bottom - rect.Top));
		}
	}
}
