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
    }
}
