using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Symbol of half an oval.
    /// </summary>
    public class HalfOvalSymbol : ISymbol {
        /// <summary>Overall size of half-oval symbol.</summary>
        public SizeF Size { get; }
        /// <summary/>
        public HalfOvalSymbol(SizeF size) {
            // The name is "oval_h" with width and height, e.g. 2x1 gives "oval_h2x1".
            Size = size;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"oval_h{Size.Width}x{Size.Height}");
    }
}
