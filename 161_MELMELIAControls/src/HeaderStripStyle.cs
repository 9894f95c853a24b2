namespace MELMELIA.Controls
{
    /// <summary>
    /// Display modes for the header strip.
    /// </summary>
    public enum HeaderStripStyle
    {
        Large,
        Small,
        Start,
        Hidden,
        Dark,
        // The owner sets the strip's font and colours itself.
        Custom,
        // The layout viewer's panel headers, in the strip's colours as set.
        Colour,
        // The heading of a section within a dialog, drawn as the small style.
        SubHeader = Small,
    }
}
