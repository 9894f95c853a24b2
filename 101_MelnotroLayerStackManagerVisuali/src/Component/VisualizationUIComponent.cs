/*
 * Opens the layer stack visualizer. It builds a LayerStackVisualizerWindow on a document UI
 * container and makes that container's owner window its owner. It then either returns the window
 * or shows it with Show.
 */
using System.Collections.Generic;
using System.Windows;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.LayerStackManager.UI.Parts;

namespace Melnotro.LayerStackManager.Visualization.UI.Component
{
    public class VisualizationUIComponent : UIComponentBase<IThreeDVisualizationComponent>, IThreeDVisualizationComponent
    {
        public VisualizationUIComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies) : base(owner, parentContainer, dependencies)
        {
            InitializeComponent();
        }

        protected override void SetupComponentContainer()
        {
        }

        public void ShowDialog(IDIContainer documentUiContainer)
        {
            GetVisualizerContent(documentUiContainer).Show();
        }

        public Window GetVisualizerContent(IDIContainer documentUiContainer)
        {
            // The IUIService is resolved from the caller's container, not from the window's own
            // child container. Its OwnerWindow is therefore the window the visualizer is opened
            // from.
            var uiService = documentUiContainer.Resolve<IUIService>();
            var window = new LayerStackVisualizerWindow(documentUiContainer);
            uiService.OwnerWindow.SetAsOwnerFor(window);
            return window;
        }
    }
}
