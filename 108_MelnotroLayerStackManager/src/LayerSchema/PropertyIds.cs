namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Names of layer properties set by the technology components.
    /// </summary>
    public static class PropertyIds
    {
        public const string CopperOrientation = "CopperOrientation";
        public const string ComponentPlacement = "ComponentPlacement";
    }
}
