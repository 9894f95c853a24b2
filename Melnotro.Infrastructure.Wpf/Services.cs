using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.Infrastructure.Wpf.Services;

namespace Melnotro.Infrastructure.Wpf
{
    /// <summary>A view: a piece of UI whose data context is its view model.</summary>
    public interface IView : IInputElement
    {
        object DataContext { get; set; }
    }

    /// <summary>What view models use of the UI: error handling, dialogs and the making of view models.</summary>
    public interface IUIService
    {
        IDialogService DialogService { get; }

        IViewModelFactory ViewModelFactory { get; }

        IWindowReference OwnerWindow { get; }

        /// <summary>
        /// Runs the action; a failure is passed to onErrorAction or, without one, shown to the user.
        /// A cancellation by the user is not a failure. True when the action completed.
        /// </summary>
        bool ExceptionBarrier(Action action, string actionName = null, object sender = null, Action<Exception> onErrorAction = null);
    }

    public interface IViewModelFactory
    {
        T Create<T>(params CtorParameterOverride[] ctorParameters);

        object Create(Type viewModelType, params CtorParameterOverride[] ctorParameters);
    }

    /// <summary>Makes view models through the container and initializes them.</summary>
    public class ViewModelFactory : IViewModelFactory
    {
        private readonly IDIContainer container;

        public ViewModelFactory(IDIContainer container)
        {
            this.container = container;
        }

        public T Create<T>(params CtorParameterOverride[] ctorParameters) => (T)Create(typeof(T), ctorParameters);

        public object Create(Type viewModelType, params CtorParameterOverride[] ctorParameters)
        {
            var viewModel = container.Resolve(viewModelType, ctorParameters ?? new CtorParameterOverride[0]);
            (viewModel as ViewModelBase)?.Initialize();
            return viewModel;
        }
    }

    /// <summary>Makes the windows of dialogs, each with its own child container.</summary>
    public interface IWindowFactory
    {
        IDialogWindow CreateDialogWindow(IDIContainer parentContainer, IWindowReference owner);
    }

    public class WindowFactory : IWindowFactory
    {
        public IDialogWindow CreateDialogWindow(IDIContainer parentContainer, IWindowReference owner)
        {
            var window = new DialogWindow(parentContainer?.CreateChildContainer());
            owner?.SetAsOwnerFor(window.Window);
            return window;
        }
    }

    public class UIService : IUIService
    {
        private readonly IDIContainer container;

        public UIService(IDIContainer container, IWindowReference ownerWindow, IWindowFactory windowFactory)
        {
            this.container = container;
            OwnerWindow = ownerWindow;
            DialogService = new DialogService(container, ownerWindow, windowFactory ?? new WindowFactory());
            ViewModelFactory = new ViewModelFactory(container);
        }

        public IDialogService DialogService { get; }

        public IViewModelFactory ViewModelFactory { get; }

        public IWindowReference OwnerWindow { get; }

        public bool ExceptionBarrier(Action action, string actionName = null, object sender = null, Action<Exception> onErrorAction = null)
        {
            try
            {
                action();
                return true;
            }
            catch (OperationCanceledByUserException)
            {
                return false;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError("{0} failed: {1}", actionName ?? "Action", e);
                if (onErrorAction != null)
                    onErrorAction(e);
                else
                    DialogService.ShowError(string.IsNullOrEmpty(actionName) ? e.Message : actionName + ": " + e.Message);
                return false;
            }
        }
    }
}

namespace Melnotro.Infrastructure.Wpf.Services
{
    /// <summary>A window (WPF or native) that owns the windows the UI opens.</summary>
    public interface IWindowReference
    {
        void SetAsOwnerFor(Window window);
    }

    public class WindowReference : IWindowReference
    {
        private readonly Window window;
        private readonly Func<IntPtr> handle;

        public WindowReference(Window window)
        {
            this.window = window;
        }

        public WindowReference(DependencyObject element)
        {
            window = element as Window ?? Window.GetWindow(element);
        }

        public WindowReference(IntPtr handle)
        {
            this.handle = () => handle;
        }

        public WindowReference(System.Windows.Forms.IWin32Window owner)
        {
            handle = () => owner.Handle;
        }

        public void SetAsOwnerFor(Window dialog)
        {
            if (dialog == null)
                return;
            if (window != null && !ReferenceEquals(window, dialog))
                dialog.Owner = window;
            else if (handle != null && handle() != IntPtr.Zero)
                new WindowInteropHelper(dialog).Owner = handle();
        }
    }
}

namespace Melnotro.Infrastructure.Wpf.Composition
{
    /// <summary>The container of a part of the visual tree, inherited by the elements inside it.</summary>
    public static class UIContainer
    {
        public static readonly DependencyProperty DIContainerProperty = DependencyProperty.RegisterAttached(
            "DIContainer", typeof(IDIContainer), typeof(UIContainer),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static IDIContainer GetDIContainer(this DependencyObject element) => (IDIContainer)element.GetValue(DIContainerProperty);

        public static void SetDIContainer(DependencyObject element, IDIContainer value) => element.SetValue(DIContainerProperty, value);
    }
}
