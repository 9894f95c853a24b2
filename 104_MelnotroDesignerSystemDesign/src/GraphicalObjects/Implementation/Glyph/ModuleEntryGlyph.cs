namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph
{
    /// <summary>
    /// Provides Module entry Glyph types used in DrawingItemModuleEntry.
    /// </summary>
    public enum ModuleEntryGlyph
    {
        /// <summary>
        /// Glyph types for module entries.
        /// </summary>
        Male,
        Female,
        OpenEnd
    }
}
