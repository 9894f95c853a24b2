namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Represents a part of a XJEase file. In the case of XJEase language revision 0, a segment is simply a line of text without any line breaks.
    /// </summary>
    /// <param name="Text">The text contained in the segment.</param>
    /// <param name="LineNumber">The line number corresponding to the start of the segment.</param>
    public record FileSegment(string Text, uint LineNumber);
}
