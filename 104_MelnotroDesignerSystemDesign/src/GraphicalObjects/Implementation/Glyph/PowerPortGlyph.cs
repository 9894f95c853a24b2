namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph
{
    /// <summary>
    /// Provides Glyph types used in DrawingItemPowerPort.
    /// </summary>
    public enum PowerPortGlyph
    {
        /// <summary>
        /// Power ports have only one glyph kind.
        /// </summary>
        Circle
    }
}
