namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Represents feature in an ODB++ layer.
    /// </summary>
    public abstract class Feature {
        /// <summary>Name of the feature type.</summary>
        public abstract string Name { get; }
        /// <summary>Symbol used to render this feature.</summary>
        public ISymbol Symbol { get; }
        /// <summary>Orientation in which to render symbol.</summary>
        public Orientation Orientation { get; }
        /// <summary>
        /// Constructs a new <see cref="Feature"/>.
        /// </summary>
        protected Feature(ISymbol symbol, Orientation orientation) {
            // The symbol is not checked for null here, but ToString dereferences it, so a feature
            // needs a symbol to be printed.
            Symbol = symbol;
            Orientation = orientation;
        }
        /// <inheritdoc/>
        public override string ToString() {
            // With no orientation only the symbol name is printed; otherwise the orientation is
            // appended after a slash.
            return Orientation == Orientation.None
                ? Symbol.ToString()
                : $"{Symbol}/{Orientation}";
        }
    }
}
