/*
 * Describes a butterfly symbol by one diameter and writes it as "bfr" followed by that diameter in
 * invariant-culture digits, so 1.5 gives "bfr1.5".
 */
namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Butterfly symbol.
    /// </summary>
    public class ButterflySymbol : ISymbol {
        /// <summary>Width of butterfly.</summary>
        public float Diameter { get; }
        /// <summary/>
        public ButterflySymbol(float diameter) {
            Diameter = diameter;
        }
        /// <inheritdoc/>
        public override string ToString() => $"bfr{Diameter.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
    }
}
