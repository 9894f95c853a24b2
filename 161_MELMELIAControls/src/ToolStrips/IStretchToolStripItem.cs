namespace MELMELIA.Controls.ToolStrips
{
    /// <summary>A tool strip item that <see cref="ToolStripItemStretcher"/> may widen into the strip's spare width.</summary>
    public interface IStretchToolStripItem
    {
        bool AutoStretch { get; }

        int MinimumWidth { get; }
    }
}
