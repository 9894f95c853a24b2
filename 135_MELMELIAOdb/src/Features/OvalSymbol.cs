namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Oval symbol.
    /// </summary>
    public class OvalSymbol : ISymbol {
        /// <summary>Size on X axis.</summary>
        public float Width { get; }
        /// <summary>Size on Y axis.</summary>
        public float Height { get; }
        /// <summary/>
        public OvalSymbol(float width, float height) {
            // The name is always "oval", even when width and height are equal.
            Width = width;
            Height = height;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"oval{Width}x{Height}");
    }
}
