/*
 * Adds a line width to a rounded rectangle so that it is named as a donut: "donut_rc", then width,
 * height and line width, then "xr", the radius and the corner string, replacing the base rect
 * naming.
 */
using System.Drawing;

namespace MELMELIA.Odb.Features
{
    public class RoundedRectangleDonutSymbol : RoundedRectangleSymbol
    {
        public float LineWidth { get; }

        public RoundedRectangleDonutSymbol(SizeF size, float lineWidth, float radius, Corner corners = Corner.All) : base(size, radius, corners)
        {
            LineWidth = lineWidth;
        }

        public override string ToString()
            =>System.FormattableString.Invariant($"donut_rc{Width}x{Height}x{LineWidth}xr{CornerRadius}x{Corners.SymbolString()}");
    }
}
