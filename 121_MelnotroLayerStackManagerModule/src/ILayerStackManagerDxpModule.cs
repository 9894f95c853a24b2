using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module
{
    /// <summary>
    /// Defines the common interface for legacy DXP modules
    /// </summary>
    public interface ILayerStackManagerDxpModule
    {
        /// <summary>
        /// Gets the client
        /// </summary>
        IClient Client { get; }
    }
}
