/*
 * Stores a round thermal symbol's diameters, gap angle, spoke count and spoke gap, and ToString
 * rebuilds its name from a line-end prefix followed by those five values.
 */
using System;

namespace MELMELIA.Odb.Features
{
    public class RoundThermalSymbol : ISymbol
    {
        public enum Type : byte { Rounded, Squared }

        public Type LineEndType { get; }
        public float OuterDiameter { get; }
        public float InnerDiameter { get; }
        public float GapAngle { get; }
        public UInt16 SpokeCount { get; }
        public float SpokeGap { get; }

        public RoundThermalSymbol(Type type, float outerDiameter, float innerDiameter, float gapAngle, UInt16 spokeCount, float spokeGap)
        {
            LineEndType = type;
            OuterDiameter = outerDiameter;
            InnerDiameter = innerDiameter;
            GapAngle = gapAngle;
            SpokeCount = spokeCount;
            SpokeGap = spokeGap;
        }

        public override string ToString()
        {
            // Only Rounded maps to "thr"; Squared and any other byte value give "ths". For
            // example, Rounded, 10, 8, 45, 4 and 1 yield "thr10x8x45x4x1".
            var symbolName = LineEndType == Type.Rounded ? "thr" : "ths";
            return System.FormattableString.Invariant($"{symbolName}{OuterDiameter}x{InnerDiameter}x{GapAngle}x{SpokeCount}x{SpokeGap}");
        }
    }
}
