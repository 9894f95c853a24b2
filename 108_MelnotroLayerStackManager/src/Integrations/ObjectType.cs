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
        Board

    }
}
