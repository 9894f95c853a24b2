namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Represents the different types of circuit item
    /// </summary>
    public enum CircuitItemType
    {
        /// <summary>
        /// A component on the board, not part of a JTAG chain
        /// </summary>
        Device,
        /// <summary>
        /// A component on the board that is  part of a JTAG chain
        /// </summary>
        JtagDevice,
        /// <summary>
        /// A net on the board
        /// </summary>
        Net,
        /// <summary>
        /// A pin on a component
        /// </summary>
        Pin
    }
}
