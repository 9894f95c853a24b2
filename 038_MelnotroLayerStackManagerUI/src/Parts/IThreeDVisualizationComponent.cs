/*
 * Disposable component that, given a document UI container, either shows a dialog or returns a
 * visualizer Window.
 */
using System;
using System.Windows;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.UI.Parts
{
    public interface IThreeDVisualizationComponent : IComponent, IDisposable
    {
        void ShowDialog(IDIContainer documentUiContainer);
        Window GetVisualizerContent(IDIContainer documentUiContainer);
    }
}
