/*
 * Stores a square thermal symbol and rebuilds its name from a prefix chosen by Type, plus the
 * outer size, inner size, gap angle, spoke count and spoke gap.
 */
using System;

namespace MELMELIA.Odb.Features
{
    public class SquareThermalSymbol : ISymbol
    {
        public enum SymbolType : byte { Normal, OpenCorners, RoundedCorners, SquareRound }

        public SymbolType Type { get; }
        public float OuterSize { get; }
        public float InnerSize { get; }
        public float GapAngle { get; }
        public UInt16 SpokeCount { get; }
        public float SpokeGap { get; }

        /// <summary>
        /// The outerDiameter and innerDiameter arguments are stored as OuterSize and InnerSize.
        /// </summary>
        public SquareThermalSymbol(SymbolType type, float outerDiameter, float innerDiameter, float gapAngle, UInt16 spokeCount, float spokeGap)
        {
            Type = type;
            OuterSize = outerDiameter;
            InnerSize = innerDiameter;
            GapAngle = gapAngle;
            SpokeCount = spokeCount;
            SpokeGap = spokeGap;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"{SymbolName}{OuterSize}x{InnerSize}x{GapAngle}x{SpokeCount}x{SpokeGap}");

        /// <summary>
        /// SquareRound switches the family to "sr_ths", and an undefined Type value gives "s_th?".
        /// For example, RoundedCorners with 5, 3, 45, 4 and 0.5 renders "s_thr5x3x45x4x0.5".
        /// </summary>
        private string SymbolName
            => Type == SymbolType.Normal ? "s_ths" :
                Type == SymbolType.OpenCorners ? "s_tho" :
                Type == SymbolType.RoundedCorners ? "s_thr" :
                Type == SymbolType.SquareRound ? "sr_ths" : "s_th?";
    }
}
