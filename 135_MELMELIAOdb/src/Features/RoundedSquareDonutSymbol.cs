/*
 * A square donut with rounded corners: OuterSize and InnerSize come from the base, and the name
 * appends "xr", the radius and the corner string to the base's "donut_s" outer-by-inner form.
 */
namespace MELMELIA.Odb.Features
{
    public class RoundedSquareDonutSymbol : SquareDonutSymbol
    {
        public float CornerRadius { get; }
        public Corner Corners { get; }

        public RoundedSquareDonutSymbol(float outerSize, float innerSize, float radius, Corner corners = Corner.All) : base(outerSize, innerSize)
        {
            CornerRadius = radius;
            Corners = corners;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"donut_s{OuterSize}x{InnerSize}xr{CornerRadius}x{Corners.SymbolString()}");
    }
}
