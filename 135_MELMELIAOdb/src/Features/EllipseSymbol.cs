namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Round or elliptical symbol.
    /// </summary>
    public class EllipseSymbol : ISymbol {
        /// <summary>Diameter on X axis.</summary>
        public float DiameterX { get; }
        /// <summary>Diameter on Y axis.</summary>
        public float DiameterY { get; }
        /// <summary/>
        public EllipseSymbol(float diameter) : this(diameter, diameter) { }
        /// <summary/>
        public EllipseSymbol(float diameterX, float diameterY) {
            // The single-diameter constructor passes the same value for both axes, which is what
            // selects the round form of the name.
            DiameterX = diameterX;
            // Exact float equality picks the name: 1 and 1 give "r1", while 1 and 2 give
            // "oval1x2".
            DiameterY = diameterY;
        }
        /// <inheritdoc/>
        public override string ToString() => DiameterX == DiameterY ? System.FormattableString.Invariant($"r{DiameterX}") : System.FormattableString.Invariant($"oval{DiameterX}x{DiameterY}");
    }
}
