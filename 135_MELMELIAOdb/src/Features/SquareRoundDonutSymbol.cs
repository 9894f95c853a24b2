/*
 * A donut with a square outside and a round hole, named "donut_sr" with the outer size and then
 * the inner diameter, so 4 and 2 give "donut_sr4x2".
 */
namespace MELMELIA.Odb.Features
{
    public class SquareRoundDonutSymbol : ISymbol
    {
        public float OuterSize { get; }
        public float InnerDiameter { get; }

        public SquareRoundDonutSymbol(float outerSize, float innerDiameter)
        {
            OuterSize = outerSize;
            InnerDiameter = innerDiameter;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"donut_sr{OuterSize}x{InnerDiameter}");
    }
}
