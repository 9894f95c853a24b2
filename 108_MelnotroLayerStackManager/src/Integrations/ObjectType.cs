namespace Melnotro.LayerStackManager.Integrations
{
    using System;

    /// <summary>
    /// Unknown is the zero default for an entity type that is not set.
    /// </summary>
    public enum ObjectType : Byte
    {
        Unknown,
        Stackup,
        Impedance,
        ViaSpan,
        DrillSpan,
        Board,

        // Other names the UI and module callers use for the same values.
        None = Unknown,
        StackupDocument = Stackup,
        ViaShapes = ViaSpan,
        Drill = DrillSpan,
        BoardStackSection = Board,
    }
}
