using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Open round rectangle thermal symbol.
    /// </summary>
    public class OpenRoundedRectangleThermalSymbol : RectangleThermalSymbol {
        /// <summary>Radius of corners.</summary>
        public float CornerRadius { get; }
        /// <summary>Selects which corners are rounded.</summary>
        public Corner Corners { get; }
        /// <summary/>
        public OpenRoundedRectangleThermalSymbol(SizeF size, float gapAngle, ushort spokeCount, float spokeGap, float airGap, float cornerRadius, Corner corners) : base(SymbolType.OpenCorners, size, gapAngle, spokeCount, spokeGap, airGap) {
            // The base gets OpenCorners, and the name appends "xr", the radius, then corner
            // digits, or "-" when none.
            CornerRadius = cornerRadius;
            Corners = corners;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"{base.ToString()}xr{CornerRadius}x{Corners.SymbolString()}");
    }
}
