using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Oblong thermal symbol.
    /// </summary>
    public class OblongThermalSymbol : ISymbol {
        /// <summary>Size of thermal.</summary>
        public SizeF Size { get; }
        /// <summary>Min angle between the two spokes.</summary>
        public float GapAngle { get; }
        /// <summary>Total number of spokes. Two spokes are on the long sides; all the rest are on the short sides.</summary>
        public ushort SpokeCount { get; }
        /// <summary>If SpokeCount is greater than 2, space between spokes on the the short side.</summary>
        public float SpokeGap { get; }
        /// <summary>Width of spoke.</summary>
        public float LineWidth { get; }
        /// <summary>Spoke corner type.</summary>
        public LineStyle CornerType { get; }
        /// <summary/>
        public OblongThermalSymbol(SizeF size, float gapAngle, ushort spokeCount, float spokeGap, float lineWidth, LineStyle cornerType) {
            // Spoke count is unsigned; two spokes go on the long sides and the rest on the short
            // sides.
            Size = size;
            GapAngle = gapAngle;
            SpokeCount = spokeCount;
            SpokeGap = spokeGap;
            LineWidth = lineWidth;
            // The corner type is printed as a style letter, so an unknown style appears as "?".
            CornerType = cornerType;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"oblong_ths{Size.Width}x{Size.Height}x{GapAngle}x{SpokeCount}x{SpokeGap}x{LineWidth}x{CornerType.SymbolString()}");
    }
}
