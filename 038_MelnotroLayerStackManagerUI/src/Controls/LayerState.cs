namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>
    /// Display state of a layer row: normal, or marked as a transmission line or not a transmission
    /// line.
    /// </summary>
    public enum LayerState
    {
        Normal,
        TransmissionLine,
        NotTransmissionLine,
        // States the impedance view gives layers: the reference layers of the selected line, and
        // layers it cannot use.
        Ref,
        Disabled
    }
}
