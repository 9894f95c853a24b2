/*
 * Modal window that hosts the material library view inside its own child of the library container.
 * The constructor registers per-window services on that child, attaches it to the window, creates
 * MlDialogViewModel as the data context and only then loads the XAML. On unload the window clears
 * its command bindings, then disposes the view model and the container. Closing first asks the
 * library view whether it may close.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.Infrastructure.Wpf.Controls;
using Melnotro.Infrastructure.Wpf.Converters;
using Melnotro.Infrastructure.Wpf.Events;
using Melnotro.Infrastructure.Wpf.Services;
using Melnotro.Infrastructure.Wpf.Windows;
using Melnotro.MaterialLibrary.Component;
using Melnotro.MaterialLibrary.Module.Component;
using Melnotro.MaterialLibrary.Module.ViewModels;
using Melnotro.MaterialLibrary.ViewModels;
using Melnotro.MaterialLibrary.Views;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Melnotro.MaterialLibrary.Module.Views
{
    /// <summary>
    /// Interaction logic for MlDialogView.xaml
    /// </summary>
    public partial class MlDialogView : Melnotro.Controls.Wpf.Window
    {
        private readonly IDIContainer windowContainer;

        internal MlDialogView(MaterialLibraryModuleComponent materialLibraryModuleComponent)
        {
            windowContainer = materialLibraryModuleComponent.MlComponent.GetLibraryContainer().CreateChildContainer();
            SetupContainer(windowContainer);

            UIContainer.SetDIContainer(this, windowContainer);
            var uiService = windowContainer.Resolve<IUIService>();
            // The container and data context are set before InitializeComponent loads the XAML
            // content.
            this.DataContext = uiService.ViewModelFactory.Create<MlDialogViewModel>();
            this.Unloaded += MainWindow_Unloaded;
            InitializeComponent();
        }

        private void MainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Clear();
            (this.DataContext as IDisposable)?.Dispose();
            // The container goes last because the view model disposed just above was created from
            // it.
            windowContainer.Dispose();
        }

        private void SetupContainer(IDIContainer container)
        {
            container.Configure(config =>
            {
                config.RegisterType<IUndoRedoManager, UndoRedoManager>(LifetimePolicy.Singleton);
                config.RegisterType<IUndoRecorder, UndoRecorder>(LifetimePolicy.Singleton);
                // The UI service is bound to this window through WindowReference and gets the
                // window factory resolved from the same container.
                config.RegisterInstance<IUIService>(new UIService(container, new WindowReference(this), container.Resolve<IWindowFactory>()), LifetimePolicy.Singleton);
                config.RegisterInstance<IInteractiveProcessFactory>(new InteractiveProcessFactory(container), LifetimePolicy.Singleton);
            });
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // If the base or another handler already cancelled, the library view is not asked.
            if(e.Cancel != true)
            {
                var args = new WindowClosingEventArgs();
                LibraryView.RaiseEvent(args);
                // The view's Cancel is applied only when it handled the event; otherwise the close
                // goes ahead.
                if(args.Handled == true)
                {
                    e.Cancel = args.Cancel;
                }
            }

        }

        private void CloseCommandHandler(object sender, ExecutedRoutedEventArgs e)
        {
            // Close goes through OnClosing, so the library view can still stop it.
            Close();
        }

        private void OnWindowStateChanged(object sender, EventArgs e)
        {
            // Reverts a maximized window to Normal.
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
        }
    }
}
