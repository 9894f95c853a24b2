/*
 * Holds a square thermal with rounded corners and renders it in two invariant-culture pieces, the
 * "s_ths" thermal part and the "xr" radius-and-corners suffix.
 */
using System;

namespace MELMELIA.Odb.Features
{
    public class RoundedSquareThermalSymbol : ISymbol
    {
        public float OuterSize { get; }
        public float InnerSize { get; }
        public float GapAngle { get; }
        public UInt16 SpokeCount { get; }
        public float SpokeGap { get; }

        public float CornerRadius { get; }
        public Corner Corners { get; }

        public RoundedSquareThermalSymbol(float outerSize, float innerSize, float gapAngle, UInt16 spokeCount, float spokeGap, float cornerRadius, Corner corners = Corner.All)
        {
            OuterSize = outerSize;
            InnerSize = innerSize;
            GapAngle = gapAngle;
            SpokeCount = spokeCount;
            SpokeGap = spokeGap;

            CornerRadius = cornerRadius;
            Corners = corners;
        }

        /// <summary>
        /// For example, outer 5, inner 3, gap 45, 4 spokes, spoke gap 0.5 and radius 0.2 give
        /// "s_ths5x3x45x4x0.5xr0.2x" followed by the corner string.
        /// </summary>
        public override string ToString()
            => System.FormattableString.Invariant($"s_ths{OuterSize}x{InnerSize}x{GapAngle}x{SpokeCount}x{SpokeGap}") +
                System.FormattableString.Invariant($"xr{CornerRadius}x{Corners.SymbolString()}");
    }
}
