namespace Melnotro.LayerStackManager.Module.Component
{
    /// <summary>
    /// Defines common interface for LayerStackManager's <see cref="IModuleComponent"/>
    /// </summary>
    public interface ILayerStackManagerModuleComponent
    {
        /// <summary>
        /// Gets the dxp module
        /// </summary>
        ILayerStackManagerDxpModule DxpModule { get; }
    }
}
