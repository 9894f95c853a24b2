using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Hexagon symbol wnere horizonta planes are the longest.
    /// </summary>
    public class HorizontalHexagonSymbol : ISymbol {
        /// <summary>Width and height of hexagon.</summary>
        public SizeF Size { get; }
        /// <summary>Width of corner triangle.</summary>
        public float CornerSize { get; }
        /// <summary/>
        public HorizontalHexagonSymbol(SizeF size, float cornerSize) {
            Size = size;
            CornerSize = cornerSize;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"hex_l{Size.Width}x{Size.Height}x{CornerSize}");
    }
}
