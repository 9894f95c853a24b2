/*
 * Describes a round donut by its outer and inner diameters and renders it as "donut_r" plus both,
 * so 10 and 6 give "donut_r10x6" under invariant culture.
 */
namespace MELMELIA.Odb.Features
{
    public class RoundDonutSymbol : ISymbol
    {
        public float OuterDiameter { get; }
        public float InnerDiameter { get; }

        public RoundDonutSymbol(float outerDiameter, float innerDiameter)
        {
            OuterDiameter = outerDiameter;
            InnerDiameter = innerDiameter;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"donut_r{OuterDiameter}x{InnerDiameter}");
    }
}
