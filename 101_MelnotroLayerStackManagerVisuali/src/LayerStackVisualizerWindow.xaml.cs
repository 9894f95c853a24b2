/*
 * Hosts the visualizer view in a window with its own child DI container. That container holds
 * window-scoped singletons: a UIService bound to this window, an interactive process factory and
 * the LayerStackVisualizer. The window listens for StackupTechnologyChangedMessage and closes
 * itself when the message concerns the document being shown. On close it stops listening and
 * passes the close on to the view.
 */
using System.Windows;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.LayerStackManager.Messages;

namespace Melnotro.LayerStackManager.Visualization.UI
{
    public partial class LayerStackVisualizerWindow
    {
        private readonly IDIContainer windowContainer;
        private readonly IMessenger messenger;

        public LayerStackVisualizerWindow()
            : this(null)
        { }

        public LayerStackVisualizerWindow(IDIContainer container)
        {
            // The child container is configured and attached to the window before
            // InitializeComponent, so it is already in place when the XAML content is created.
            windowContainer = container.CreateChildContainer();
            SetupWindowContainer(windowContainer);

            UIContainer.SetDIContainer(this, windowContainer);

            messenger = container.TryResolve<IMessenger>();

            InitializeComponent();

            // This registration is paired with the Unregister in Window_Closed, so the messenger
            // holds the handler only while the window is open.
            messenger?.Register<StackupTechnologyChangedMessage>(this, OnStackupTechnologyChangedMessage);
        }

        private void SetupWindowContainer(IDIContainer windowContainer)
        {
            windowContainer.Configure(config =>
            {
                // The ownerWindow override makes this container's single UIService wrap this
                // window, so dialogs resolved here are owned by the visualizer rather than by the
                // parent's owner.
                config.RegisterType<IUIService, UIService>(LifetimePolicy.Singleton, new CtorParameterOverride("ownerWindow", new Infrastructure.Wpf.Services.WindowReference(this)));
                config.RegisterType<Infrastructure.Interactivity.IInteractiveProcessFactory, Infrastructure.Interactivity.InteractiveProcessFactory>(LifetimePolicy.Singleton);
                config.RegisterType<ILayerStackVisualizer, LayerStackVisualizer>(LifetimePolicy.Singleton);
            });
        }

        private void OnStackupTechnologyChangedMessage(StackupTechnologyChangedMessage message)
        {
            // The null-conditional chain gives null if the view, view model or document is
            // missing. The window closes only when the result equals the message's DocumentId.
            if (VisualizerView?.ViewModel?.Document?.DocumentId == message.DocumentId)
            {
                Close();
            }
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            messenger?.Unregister<StackupTechnologyChangedMessage>(this, OnStackupTechnologyChangedMessage);

            VisualizerView.OnWindowClosed();
        }
    }
}
