namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph
{
    /// <summary>
    /// Provides Glyph types used in DrawingItemConnectionEntry.
    /// </summary>
    public enum ConnectionGlyph
    {
        /// <summary>
        /// Glyph types for connection entries.
        /// </summary>
        Male,
        Female
    }
}
