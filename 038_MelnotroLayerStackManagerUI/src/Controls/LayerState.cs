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
        NotTransmissionLine
    }
}
