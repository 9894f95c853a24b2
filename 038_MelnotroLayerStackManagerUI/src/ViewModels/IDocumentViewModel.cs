using System;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Services;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// View model for one open stackup document. It tracks which part view and which stack are
    /// selected.
    /// </summary>
    public interface IDocumentViewModel : IViewModel, IDisposable
    {
        /// <summary>
        /// Stackup document model
        /// </summary>
        IStackupDocumentInternal Document { get; }

        /// <summary>
        /// Current selected part of stackup document
        /// </summary>
        string SelectedDocumentPartViewId { get; set; }
        
        /// <summary>
        /// Current selected stack id
        /// </summary>
        Guid? SelectedStackId { get; set; }
        
        /// <summary>
        /// Layer brush key provider
        /// </summary>
        ILayerBrushResourceKeyProvider LayerBrushResourceKeyProvider { get; }

        /// <summary>
        /// Check if selected stackup document contains stack with id
        /// </summary>
        /// <param name="selectedStackId">Stack id</param>
        /// <returns>True - if contains, False - if not</returns>
        bool IsContainsStack(Guid? selectedStackId);

        /// <summary>
        /// Set to defalt part view
        /// </summary>
        void SetDefaultView();
    }
}
