namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Symbol representing a rectangle or square.
    /// </summary>
    public class RectangleSymbol : ISymbol {
        /// <summary>Length of rectangle along X axis.</summary>
        public float Width { get; }
        /// <summary>Length of rectangle along Y axis.</summary>
        public float Height { get; }
        /// <summary/>
        public RectangleSymbol(float length) : this(length, length) { }
        /// <summary/>
        public RectangleSymbol(float width, float height) {
            // The single-length constructor passes the same value twice, which selects the square
            // name.
            Width = width;
            // Exact float equality chooses "s" plus the length, e.g. "s2", otherwise "rect" with
            // width and height, e.g. "rect2x3".
            Height = height;
        }
        /// <inheritdoc/>
        public override string ToString() => Width == Height ? System.FormattableString.Invariant($"s{Width}") : System.FormattableString.Invariant($"rect{Width}x{Height}");
    }
}
