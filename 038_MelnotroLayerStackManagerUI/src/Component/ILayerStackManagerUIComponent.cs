using System;
using Melnotro.Infrastructure.Components;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.UI.Services;

namespace Melnotro.LayerStackManager.UI.Component
{
    /// <summary>
    /// UI-side component that sits on top of the core layer stack manager component and supplies
    /// layer brush resource keys.
    /// </summary>
    public interface ILayerStackManagerUIComponent : IComponent, IDisposable
    {
        ILayerStackManagerComponent LayerStackManagerComponent { get; }

        /// <summary>
        /// Get provider of resource keys for layer color
        /// </summary>
        /// <returns> Resource key provider </returns>
        ILayerBrushResourceKeyProvider GetLayerBrushResourceKeyProvider();
    }
}
