using System;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.UI.Parts
{
    /// <summary>
    /// Component that provides the view layout service and layer brush keys for the stackup technology
    /// </summary>
    public interface IStackupTechnologyUIComponent : IComponent, IDisposable
    {
        /// <summary>
        /// Creates a layout service bound to one document view model. Each document is given its
        /// own service.
        /// </summary>
        IViewLayoutService CreateViewLayoutService(IDocumentViewModel documentViewModel);

        /// <summary>
        /// Get provider of resource keys for layer color
        /// </summary>
        /// <returns> Resource key provider </returns>
        ILayerBrushResourceKeyProvider GetLayerBrushResourceKeyProvider();
    }
}
