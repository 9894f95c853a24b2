/*
 * Converts Basic.TCoordRect values to System.Drawing and SharpDX rectangles and measures them.
 * Corners are normalized, so the results do not depend on which side is stored as left or top.
 */
using Melnotro.Sch.Painter.Extensions;
using System;
using System.Drawing;

namespace Melnotro.Sch.Painter { 
    public static class TCoordRectHelper
    {
        public static Rectangle ToRectangle(this Basic.TCoordRect rect)  {
            // Example: Left 10, Right 2, Top 5 and Bottom 9 give X 2, Y 5, Width 8 and Height 4.
            return new Rectangle
            {
                X = Math.Min(rect.Left, rect.Right),
                Y = Math.Min(rect.Top, rect.Bottom),
                Width = Utils.MathAbs(rect.Left - rect.Right),
                Height = Utils.MathAbs(rect.Bottom - rect.Top),
            };
        }
        public static SharpDX.Mathematics.Interop.RawRectangleF ToRawRectangleF(this Basic.TCoordRect rect) {
            // The int coordinates become floats, so values beyond 2^24 can lose precision.
            return new SharpDX.Mathematics.Interop.RawRectangleF
            {
                Left = Math.Min(rect.Left, rect.Right),
                Top = Math.Min(rect.Top, rect.Bottom),
                Right = Math.Max(rect.Left, rect.Right),
                Bottom = Math.Max(rect.Top, rect.Bottom),
            };
        }

        public static int Width(this Basic.TCoordRect rect)
        {
            return Melnotro.Sch.Painter.Extensions.Utils.MathAbs(rect.Left - rect.Right);
        }

        public static int Height(this Basic.TCoordRect rect)
        {
            return Melnotro.Sch.Painter.Extensions.Utils.MathAbs(rect.Top - rect.Bottom);
        }
    }
}
