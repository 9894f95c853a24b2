using System;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// Document (<see cref="IDocumentViewModel"></see>) child view model
    /// </summary>
    public interface IDocumentViewChildViewModel : IViewModel, IDisposable
    {
        /// <summary>
        /// The document that owns this child view. ViewDisplayName is the name shown for the view.
        /// </summary>
        IDocumentViewModel DocumentViewModel { get; }

        string ViewDisplayName { get; }
    }
}
