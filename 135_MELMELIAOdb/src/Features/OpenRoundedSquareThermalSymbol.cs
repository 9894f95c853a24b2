namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Open rounded square thermal symbol.
    /// </summary>
    public class OpenRoundedSquareThermalSymbol : SquareThermalSymbol {
        /// <summary>Radius of corners.</summary>
        public float CornerRadius { get; }
        /// <summary>Selects which corners are rounded.</summary>
        public Corner Corners { get; }
        /// <summary/>
        public OpenRoundedSquareThermalSymbol(float outerSize, float innerSize, float gapAngle, ushort spokeCount, float spokeGap, float cornerRadius, Corner corners = Corner.All) : base(SymbolType.OpenCorners, outerSize, innerSize, gapAngle, spokeCount, spokeGap) {
            // The base gets OpenCorners, and the name appends "xr", the radius, then corner
            // digits, or "-" when none.
            CornerRadius = cornerRadius;
            Corners = corners;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"{base.ToString()}xr{CornerRadius}x{Corners.SymbolString()}");
    }
}
