/*
 * Holds a rectangular thermal whose corners are rounded; ToString joins two invariant-culture
 * strings, the thermal part and a radius-and-corners suffix.
 */
using System;
using System.Drawing;

namespace MELMELIA.Odb.Features
{
    public class RoundedRectangleThermalSymbol : ISymbol
    {
        public SizeF Size { get; }
        public float GapAngle { get; }
        public UInt16 SpokeCount { get; }
        public float SpokeGap { get; }
        public float LineWidth { get; }

        public float CornerRadius { get; }
        public Corner Corners { get; }

        public RoundedRectangleThermalSymbol(SizeF size, float gapAngle, UInt16 spokeCount, float spokeGap, float lineWidth, float cornerRadius, Corner corners = Corner.All)
        {
            Size = size;
            GapAngle = gapAngle;
            SpokeCount = spokeCount;
            SpokeGap = spokeGap;
            LineWidth = lineWidth;

            CornerRadius = cornerRadius;
            Corners = corners;
        }

        /// <summary>
        /// The prefix is fixed at "rc_ths", with no open-corner variant here. For example, 4x2, 45,
        /// 4, 0.5, 0.2 and radius 0.3 give "rc_ths4x2x45x4x0.5x0.2xr0.3x" followed by the corner
        /// string.
        /// </summary>
        public override string ToString()
            => System.FormattableString.Invariant($"rc_ths{Size.Width}x{Size.Height}x{GapAngle}x{SpokeCount}x{SpokeGap}x{LineWidth}") +
                System.FormattableString.Invariant($"xr{CornerRadius}x{Corners.SymbolString()}");
    }
}
