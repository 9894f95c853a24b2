namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Symbol for a round hole.
    /// </summary>
    public class HoleSymbol : ISymbol {
        /// <summary>Supported hole plating status.</summary>
        public enum PlatingStatus {
            /// <summary>Hole is plated.</summary>
            Plated,
            /// <summary>Hole is NOT plated.</summary>
            NonPlated,
            /// <summary>Hole is a via plug.</summary>
            Via
        }
        /// <summary>Diameter of hole.</summary>
        public float Diameter { get; }
        /// <summary>Plating status.</summary>
        public PlatingStatus Status { get; }
        /// <summary>Maximum positive tolerance value.</summary>
        public float PositiveTolerance { get; }
        /// <summary>maximum negative tolerance value.</summary>
        public float NegativeTolerance { get; }
        /// <summary/>
        public HoleSymbol(float diameter, PlatingStatus status, float positiveTolerance, float negativeTolerance) {
            // Tolerances are stored as given and always appear in the name, even when they are 0.
            Diameter = diameter;
            Status = status;
            PositiveTolerance = positiveTolerance;
            NegativeTolerance = negativeTolerance;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"hole{Diameter}x{Status.SymbolString()}x{PositiveTolerance}x{NegativeTolerance}");
    }
    
    /// <summary>
    /// Status extension methods.
    /// </summary>
    public static class PlatingStatusExtensions {
        /// <summary>Character used for <see cref="HoleSymbol.PlatingStatus"/> in a symbol name.</summary>
        public static string SymbolString(this HoleSymbol.PlatingStatus status) {
            // Each status maps to one letter in the symbol name.
            switch (status) {
                case HoleSymbol.PlatingStatus.Plated: return "p";
                case HoleSymbol.PlatingStatus.NonPlated: return "n";
                case HoleSymbol.PlatingStatus.Via: return "v";
            }
            // A value outside the enum gives "?" rather than throwing, so the name is still built.
            return "?";
        }
    }
}
