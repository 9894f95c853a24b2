namespace Melnotro.LayerStackManager.UI.Services
{
    /// <summary>
    /// Maps a layer to the brush resource key used to colour it. Callers have to handle a null key
    /// when no resource exists.
    /// </summary>
    public interface ILayerBrushResourceKeyProvider
    {
        /// <summary>
        /// Get the resource key brush for layer
        /// </summary>
        /// <param name="layer"> Instance of layer </param>
        /// <returns> <see cref="System.Windows.ComponentResourceKey"/> if resource exists. Null if not. </returns>
        System.Windows.ComponentResourceKey GetBrushResourceKey(ILayer layer);
    }
}
