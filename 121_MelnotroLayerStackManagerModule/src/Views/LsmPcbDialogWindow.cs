using System;
using System.Windows.Interop;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.Infrastructure.Wpf.Services;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Module.ViewModels;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Module.Views
{
    /// <summary>
    /// The stack-up editor as a dialog of its own (the scripting object's ShowDialog): a document
    /// UI container for the document and the dialog's editor view model; closing the view model
    /// closes the window.
    /// </summary>
    public class LsmPcbDialogWindow : Melnotro.Controls.Wpf.Window
    {
        private readonly IDIContainer container;

        public LsmPcbDialogWindow(IStackupDocumentInternal document)
        {
            // The layer stack manager's own server holds the components (UI, 3D view) the editor uses.
            var module = (LayerStackManagerDxpModule)DXP.GlobalVars.Client.GetServerModuleByName(LayerStackManagerDxpModule.ServerName);
            container = module.LsmModuleComponent.ComponentContainer.CreateChildContainer();
            container.Configure(config =>
            {
                config.RegisterInstance<IStackupDocumentInternal>(document, LifetimePolicy.External);
                config.RegisterType<IUndoRedoManager, UndoRedoManager>(LifetimePolicy.Singleton);
                config.RegisterType<IUndoRecorder, UndoRecorder>(LifetimePolicy.Singleton);
                config.RegisterType<ICommandProxyManager, CommandProxyManager>(LifetimePolicy.Singleton);
                config.RegisterInstance<IUIService>(new UIService(container, new WindowReference(this), new WindowFactory()), LifetimePolicy.Singleton);
                config.RegisterInstance<IInteractiveProcessFactory>(new InteractiveProcessFactory(container), LifetimePolicy.Singleton);
            });
            UIContainer.SetDIContainer(this, container);
            var viewModel = container.Resolve<IUIService>().ViewModelFactory.Create<LsmPcbDialogViewModel>();
            viewModel.CloseEvent += (s, e) => Close();
            DataContext = viewModel;
            Closed += (s, e) =>
            {
                viewModel.Dispose();
                container.Dispose();
            };
        }

        /// <summary>The host window (by its handle) owns the dialog.</summary>
        public void SetOwnerWindow(IntPtr ownerHandle)
        {
            new WindowInteropHelper(this).Owner = ownerHandle;
        }
    }
}
