/*
 * A square donut with outer and inner side lengths; the name is "donut_s" plus both, and
 * RoundedSquareDonutSymbol extends it with a corner suffix.
 */
namespace MELMELIA.Odb.Features
{
    public class SquareDonutSymbol : ISymbol
    {
        public float OuterSize { get; }
        public float InnerSize { get; }

        public SquareDonutSymbol(float outerSize, float innerSize)
        {
            OuterSize = outerSize;
            InnerSize = innerSize;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"donut_s{OuterSize}x{InnerSize}");
    }
}
