/*
 * Builds a per-document child container from the document's own container and registers undo/redo,
 * command proxy and UI services in it. It then hands the container's interactive process factory
 * back to the document.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Services;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module
{
    /// <summary>
    /// Provides static methods for creating and configuring document-owned container.
    /// </summary>
    internal static class UIHelper
    {
        public static IDIContainer CreateDocumentUIContainer(IStackupDocumentInternal document,
            IWindowReference ownerWindow)
        {
            var container = document.GetDocumentContainer().CreateChildContainer();

            // Configuration must come before the Resolve below, since the factory is registered
            // only in SetupDocumentUIContainer.
            SetupDocumentUIContainer(container, ownerWindow);

            // From here on, the document uses the factory resolved from the child container.
            document.SetExternalInteractiveProcessFactory(
                container.Resolve<Infrastructure.Interactivity.IInteractiveProcessFactory>());

            return container;
        }

        private static void SetupDocumentUIContainer(IDIContainer container, IWindowReference ownerWindow)
        {
            container.Configure(config =>
            {
                config.RegisterType<Infrastructure.UndoRedo.IUndoRedoManager,
                    Infrastructure.UndoRedo.UndoRedoManager>();
                config.RegisterType<Infrastructure.UndoRedo.IUndoRecorder, Infrastructure.UndoRedo.UndoRecorder>();
                config.RegisterType<ICommandProxyManager, CommandProxyManager>();
                // IWindowFactory is resolved while configuring but is not registered here, so it
                // has to resolve from the parent container.
                config.RegisterInstance<IUIService>(new UIService(container, ownerWindow,
                    container.Resolve<IWindowFactory>()));
                config.RegisterInstance<Infrastructure.Interactivity.IInteractiveProcessFactory>(
                    new Infrastructure.Interactivity.InteractiveProcessFactory(container));
            });
        }
    }
}
