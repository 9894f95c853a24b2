namespace MELMELIA.Bsdl.Parser
{
    /// <summary>The direction of a BSDL range: "to" (Up) or "downto" (Down).</summary>
    internal enum RangeDirection
    {
        Up,
        Down,
    }
}
