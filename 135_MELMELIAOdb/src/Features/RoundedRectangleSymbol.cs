/*
 * Extends the plain rectangle with a corner radius and the set of rounded corners, which defaults
 * to all of them; its name appends "xr", the radius and Corners.SymbolString() to the
 * width-by-height form.
 */
using System.Drawing;

namespace MELMELIA.Odb.Features
{
    public class RoundedRectangleSymbol : RectangleSymbol
    {
        public float CornerRadius { get; }
        public Corner Corners { get; }

        public RoundedRectangleSymbol(SizeF size, float radius, Corner corners = Corner.All) : base(size.Width, size.Height)
        {
            CornerRadius = radius;
            Corners = corners;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"rect{Width}x{Height}xr{CornerRadius}x{Corners.SymbolString()}");
    }
}
