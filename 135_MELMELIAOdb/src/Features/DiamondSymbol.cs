using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Diamond symbol.
    /// </summary>
    public class DiamondSymbol : ISymbol {
        /// <summary>Overall size of the diamond.</summary>
        public SizeF Size { get; }
        /// <summary/>
        public DiamondSymbol(SizeF size) {
            // The name is "di" with width and height, e.g. 2x3 gives "di2x3".
            Size = size;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"di{Size.Width}x{Size.Height}");
    }
}
