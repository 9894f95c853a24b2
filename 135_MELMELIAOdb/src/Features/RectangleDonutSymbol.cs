/*
 * Describes a rectangular donut, reusing RectangleSymbol's width and height plus a band width. Its
 * ToString replaces the base "s"/"rect" naming, so even a square gives "donut_rc2x2x0.5".
 */
using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Rectangle donut symbol.
    /// </summary>
    public class RectangleDonutSymbol : RectangleSymbol {
        /// <summary>Width of band.</summary>
        public float LineWidth { get; }
        /// <summary/>
        public RectangleDonutSymbol(SizeF size, float lineWidth) : base(size.Width, size.Height) {
            LineWidth = lineWidth;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"donut_rc{Width}x{Height}x{LineWidth}");
    }
}
