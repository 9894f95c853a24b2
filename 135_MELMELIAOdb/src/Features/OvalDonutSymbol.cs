using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Oval donut symbol.
    /// </summary>
    public class OvalDonutSymbol : ISymbol {
        /// <summary>Width and height.</summary>
        public SizeF Size { get; }
        /// <summary>Width of band.</summary>
        public float LineWidth { get; }
        /// <summary/>
        public OvalDonutSymbol(SizeF size, float lineWidth) {
            // The name is "donut_o" with width, height and band width.
            Size = size;
            LineWidth = lineWidth;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"donut_o{Size.Width}x{Size.Height}x{LineWidth}");
    }
}
