/*
 * Converts SharpDX vectors to GDI+ points, for single vectors, arrays and arrays of arrays, and
 * copies arrays of point arrays.
 */
using System;
using System.Drawing;

using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
	public static class RawVector2Helper
	{
		public static PointF[] ToPointF(this RawVector2[] source)
		{
			PointF[] result = new PointF[source.Length];
			for (int i = 0; i < source.Length; i++)
			{
				result[i] = source[i].ToPointF();
			}
			return result;
		}

		/// <summary>
		/// Each inner array is converted separately, so ragged lengths are kept.
		/// </summary>
		public static PointF[][] ToPointF(this RawVector2[][] source)
		{
			PointF[][] result = new PointF[source.Length][];
			for (int i = 0; i < source.Length; i++)
			{
				result[i] = source[i].ToPointF();
			}
			return result;
		}

		public static PointF ToPointF(this RawVector2 source)
		{
			return new PointF(source.X, source.Y);
		}

		/// <summary>
		/// Each inner array is newly allocated, so replacing points in the copy leaves the source
		/// unchanged.
		/// </summary>
		public static RawVector2[][] CloneArray(this RawVector2[][] source)
		{
			RawVector2[][] fill = new RawVector2[source.Length][];

			for (int i = 0; i < source.Length; i++)
			{
				fill[i] = new RawVector2[source[i].Length];

				Array.Copy(source[i], fill[i], source[i].Length);
			}

			return fill;
		}
	}
}
