namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    /// <summary>
    /// Enumerates board sides, excluding mechanical and internal layers
    /// </summary>
    public enum Side
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Top layer
        /// </summary>
        Top = 1,

        /// <summary>
        /// Bottom layer
        /// </summary>
        Bottom = 2
    } //!Side
}
