using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Octagonal symbol.
    /// </summary>
    public class OctagonSymbol : ISymbol {
        /// <summary>Width and height.</summary>
        public SizeF Size { get; }
        /// <summary>Width of corner triangle.</summary>
        public float CornerSize { get; }
        /// <summary/>
        public OctagonSymbol(SizeF size, float cornerSize) {
            // The name is "oct" with width, height and corner size, e.g. "oct4x4x1".
            Size = size;
            CornerSize = cornerSize;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"oct{Size.Width}x{Size.Height}x{CornerSize}");
    }
}
