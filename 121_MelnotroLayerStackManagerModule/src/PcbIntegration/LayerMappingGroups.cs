namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    /// <summary>
    /// constants for layer mapping group
    /// </summary>
    public static class LayerMappingGroups
    {
        /// <summary>
        /// Other
        /// </summary>
        public const int Other = 0;

        /// <summary>
        /// signal
        /// </summary>
        public const int Signal = 1;

        /// <summary>
        /// internal plane
        /// </summary>
        public const int InternalPlane = 2;

        /// <summary>
        /// Mechanical
        /// </summary>
        public const int Mechanical = 3;

        /// <summary>
        /// Dielectric
        /// </summary>
        public const int Dielectric = 4;

        /// <summary>
        /// Solder Mask
        /// </summary>
        public const int SolderMask = 5;

        /// <summary>
        /// Overlay
        /// </summary>
        public const int Overlay = 6;

        /// <summary>
        /// Paste Mask
        /// </summary>
        public const int PasteMask = 7;
    }
}
