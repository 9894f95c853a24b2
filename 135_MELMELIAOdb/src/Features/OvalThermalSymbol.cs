using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Oval thermal symbol.
    /// </summary>
    public class OvalThermalSymbol : ISymbol {
        /// <summary>Width and height.</summary>
        public SizeF Size { get; }
        /// <summary>Min angle between the two spokes.</summary>
        public float GapAngle { get; }
        /// <summary>Number of spokes..</summary>
        public ushort SpokeCount { get; }
        /// <summary>Space between spokes on the short side of oval.</summary>
        public float SpokeGap { get; }
        /// <summary>Width of spoke.</summary>
        public float LineWidth { get; }
        /// <summary/>
        public OvalThermalSymbol(SizeF size, float gapAngle, ushort spokeCount, float spokeGap, float lineWidth) {
            // Spoke gap is the space on the oval's short side; every field appears in the name in
            // this order.
            Size = size;
            GapAngle = gapAngle;
            SpokeCount = spokeCount;
            SpokeGap = spokeGap;
            LineWidth = lineWidth;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"o_ths{Size.Width}x{Size.Height}x{GapAngle}x{SpokeCount}x{SpokeGap}x{LineWidth}");
    }
}
