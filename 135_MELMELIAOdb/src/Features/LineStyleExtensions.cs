namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Line extension methods.
    /// </summary>
    public static class LineStyleExtensions {
        /// <summary>Character used for <see cref="LineStyle"/> in a symbol name.</summary>
        public static string SymbolString(this LineStyle style) {
            // Each style maps to one letter in symbol names; any other style gives "?".
            switch (style) {
                case LineStyle.Round: return "r";
                case LineStyle.Square: return "s";
            }
            return "?";
        }
    }
}
