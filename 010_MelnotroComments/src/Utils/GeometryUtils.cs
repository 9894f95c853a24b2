/*
 * Extends a box held in four ints to cover a point: top keeps the largest Y and bottom the
 * smallest, e.g. box 0,5,3,2 plus point (4,7) becomes 0,7,4,2.
 */
using System;
using System.Drawing;

namespace Melnotro.Comments.Utils
{
    internal static class GeometryUtils
    {
        public static void UnionRect(Point point, ref int left, ref int top, ref int right, ref int bottom)
        {
            left = Math.Min(left, point.X);
            top = Math.Max(top, point.Y);
            right = Math.Max(right, point.X);
            bottom = Math.Min(bottom, point.Y);
        }
    }
}
