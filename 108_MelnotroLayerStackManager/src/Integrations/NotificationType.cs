namespace Melnotro.LayerStackManager.Integrations
{
    using System;

    /// <summary>
    /// Byte-backed enum so that values stay compact.
    /// </summary>
    public enum NotificationType : Byte
    {
        SelectionChanged,
        EntityChanged,
        // Values the UI and module send.
        Update,
        ImpedanceReportUpdate,
        StackupSelected,
    }
}
