using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Window = System.Windows.Window;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf.Composition;
using Melnotro.Infrastructure.Wpf.Services;
using Melnotro.Infrastructure.Wpf.Windows;
using ControlsDialogs = Melnotro.Controls.Wpf.Dialogs;

namespace Melnotro.Infrastructure.Wpf.Dialogs
{
    [Flags]
    public enum DialogButtons
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        Save = 16,
        Apply = 32,
        Retry = 64,
        OKCancel = OK | Cancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel,
    }

    public enum DialogButton
    {
        OK,
        Cancel,
        Yes,
        No,
        Save,
        Apply,
        Retry,
    }

    public enum DialogResult
    {
        None,
        OK,
        Ok = OK,
        Cancel,
        Yes,
        No,
        Save,
        Apply,
        Retry,
    }

    /// <summary>A dialog window being shown: its window, its own container and its content.</summary>
    public interface IDialogWindow
    {
        Window Window { get; }

        IDIContainer WindowContainer { get; }

        object Content { get; set; }

        DialogResult Result { get; }
    }

    public interface IDialogService
    {
        DialogResult ShowConfirmation(string message, DialogButtons buttons = DialogButtons.OKCancel, DialogButton defaultButton = DialogButton.OK);

        DialogResult ShowConfirmation(string message, IEnumerable<DialogButton> buttons, DialogButton defaultButton);

        void ShowError(string message);

        DialogResult ShowDialog(string title, object content = null, DialogButtons buttons = DialogButtons.OKCancel, DialogButton? defaultButton = null,
            DialogButton? cancelButton = null, Action<IDialogWindow> onWindowCreated = null, Action<IDialogWindow> onWindowClosed = null);

        DialogResult ShowDialog(string title, DialogButtons buttons, DialogButton? defaultButton = null,
            Action<IDialogWindow> onWindowCreated = null, Action<IDialogWindow> onWindowClosed = null);

        /// <summary>A dialog whose content is a new view model made in a window container under the given container.</summary>
        DialogResult ShowDialog<TViewModel>(string title, DialogButtons buttons, DialogButton? defaultButton, IDIContainer container,
            Action<IDialogWindow> onWindowCreated = null, Action<IDialogWindow> onWindowClosed = null);
    }

    /// <summary>Message boxes and modal dialogs owned by the UI's owner window.</summary>
    public class DialogService : IDialogService
    {
        private readonly IDIContainer container;
        private readonly IWindowReference owner;
        private readonly IWindowFactory windowFactory;

        public DialogService(IDIContainer container, IWindowReference owner, IWindowFactory windowFactory)
        {
            this.container = container;
            this.owner = owner;
            this.windowFactory = windowFactory ?? new WindowFactory();
        }

        public DialogResult ShowConfirmation(string message, DialogButtons buttons = DialogButtons.OKCancel, DialogButton defaultButton = DialogButton.OK)
        {
            return ShowConfirmation(message, Split(buttons), defaultButton);
        }

        public DialogResult ShowConfirmation(string message, IEnumerable<DialogButton> buttons, DialogButton defaultButton)
        {
            var list = buttons.ToList();
            var image = list.Contains(DialogButton.Yes) || list.Contains(DialogButton.No) ? MessageBoxImage.Question : MessageBoxImage.Information;
            var result = ControlsDialogs.MessageBox.Show(string.Empty, message, ToControls(defaultButton), image, list.Select(ToControls).ToArray());
            return FromControls(result, list);
        }

        public void ShowError(string message)
        {
            ControlsDialogs.MessageBox.Show(string.Empty, message, ControlsDialogs.DialogButtons.OK, MessageBoxImage.Error, ControlsDialogs.DialogButtons.OK);
        }

        public DialogResult ShowDialog(string title, object content = null, DialogButtons buttons = DialogButtons.OKCancel, DialogButton? defaultButton = null,
            DialogButton? cancelButton = null, Action<IDialogWindow> onWindowCreated = null, Action<IDialogWindow> onWindowClosed = null)
        {
            var window = windowFactory.CreateDialogWindow(container, owner);
            var dialog = window as DialogWindow ?? throw new InvalidOperationException("The window factory must make dialog windows of this library.");
            dialog.Window.Title = title ?? string.Empty;
            dialog.SetButtons(Split(buttons), defaultButton ?? (buttons.HasFlag(DialogButtons.OK) ? DialogButton.OK : null),
                cancelButton ?? (buttons.HasFlag(DialogButtons.Cancel) ? DialogButton.Cancel : null));
            if (content != null)
                dialog.Content = content;
            onWindowCreated?.Invoke(dialog);
            try
            {
                dialog.Window.ShowDialog();
                return dialog.Result;
            }
            finally
            {
                onWindowClosed?.Invoke(dialog);
                dialog.WindowContainer?.Dispose();
            }
        }

        public DialogResult ShowDialog(string title, DialogButtons buttons, DialogButton? defaultButton = null,
            Action<IDialogWindow> onWindowCreated = null, Action<IDialogWindow> onWindowClosed = null)
        {
            return ShowDialog(title, null, buttons, defaultButton, null, onWindowCreated, onWindowClosed);
        }

        public DialogResult ShowDialog<TViewModel>(string title, DialogButtons buttons, DialogButton? defaultButton, IDIContainer container,
            Action<IDialogWindow> onWindowCreated = null, Action<IDialogWindow> onWindowClosed = null)
        {
            return new DialogService(container ?? this.container, owner, windowFactory).ShowDialog(title, null, buttons, defaultButton, null, wnd =>
            {
                var factory = wnd.WindowContainer?.TryResolve<IUIService>()?.ViewModelFactory ?? new ViewModelFactory(wnd.WindowContainer ?? container ?? this.container);
                wnd.Content = factory.Create<TViewModel>();
                onWindowCreated?.Invoke(wnd);
            }, onWindowClosed);
        }

        internal static IEnumerable<DialogButton> Split(DialogButtons buttons)
        {
            foreach (DialogButton button in Enum.GetValues(typeof(DialogButton)))
                if (buttons.HasFlag(ToFlag(button)))
                    yield return button;
        }

        internal static DialogButtons ToFlag(DialogButton button) => (DialogButtons)(1 << (int)button);

        internal static DialogResult ToResult(DialogButton button) => (DialogResult)Enum.Parse(typeof(DialogResult), button.ToString());

        private static ControlsDialogs.DialogButtons ToControls(DialogButton button)
        {
            switch (button)
            {
                case DialogButton.OK: return ControlsDialogs.DialogButtons.OK;
                case DialogButton.Cancel: return ControlsDialogs.DialogButtons.Cancel;
                case DialogButton.Yes: return ControlsDialogs.DialogButtons.Yes;
                case DialogButton.No: return ControlsDialogs.DialogButtons.No;
                case DialogButton.Save: return ControlsDialogs.DialogButtons.Save;
                case DialogButton.Apply: return ControlsDialogs.DialogButtons.Apply;
                default: return ControlsDialogs.DialogButtons.OK;
            }
        }

        private static DialogResult FromControls(ControlsDialogs.DialogResult result, IList<DialogButton> buttons)
        {
            switch (result)
            {
                case ControlsDialogs.DialogResult.OK: return buttons.Contains(DialogButton.Retry) && !buttons.Contains(DialogButton.OK) ? DialogResult.Retry : DialogResult.OK;
                case ControlsDialogs.DialogResult.Cancel: return DialogResult.Cancel;
                case ControlsDialogs.DialogResult.Yes: return DialogResult.Yes;
                case ControlsDialogs.DialogResult.No: return DialogResult.No;
                case ControlsDialogs.DialogResult.Save: return DialogResult.Save;
                case ControlsDialogs.DialogResult.Apply: return DialogResult.Apply;
                default: return buttons.Contains(DialogButton.Cancel) ? DialogResult.Cancel : DialogResult.None;
            }
        }
    }

    /// <summary>
    /// The window of ShowDialog: its content above the buttons. OK is the DialogCommands.Ok command sent
    /// to the content's view, which may refuse it; closing asks the views through WindowEvents.WindowClosing.
    /// </summary>
    internal class DialogWindow : IDialogWindow
    {
        private readonly ContentControl presenter = new ContentControl { Focusable = false };
        private readonly StackPanel buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
        private DialogButton? cancelButton;
        private bool closingConfirmed;

        public DialogWindow(IDIContainer windowContainer)
        {
            WindowContainer = windowContainer;
            Window = new Melnotro.Controls.Wpf.Window
            {
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false,
            };
            if (windowContainer != null)
                UIContainer.SetDIContainer(Window, windowContainer);
            var root = new DockPanel();
            DockPanel.SetDock(buttonPanel, Dock.Bottom);
            root.Children.Add(buttonPanel);
            root.Children.Add(presenter);
            Window.Content = root;
            Window.CommandBindings.Add(new CommandBinding(DialogCommands.Ok, (s, e) => Close(DialogResult.OK), (s, e) => e.CanExecute = true));
            Window.CommandBindings.Add(new CommandBinding(DialogCommands.Cancel, (s, e) => Close(ToCancelResult()), (s, e) => e.CanExecute = true));
            Window.Closing += OnClosing;
        }

        public Window Window { get; }

        public IDIContainer WindowContainer { get; }

        public object Content
        {
            get => presenter.Content;
            set => presenter.Content = value;
        }

        public DialogResult Result { get; private set; }

        public void SetButtons(IEnumerable<DialogButton> buttons, DialogButton? defaultButton, DialogButton? cancel)
        {
            cancelButton = cancel;
            Result = ToCancelResult();
            buttonPanel.Children.Clear();
            foreach (var button in buttons)
            {
                var model = button;
                var wpfButton = new System.Windows.Controls.Button
                {
                    Content = model.ToString(),
                    MinWidth = 75,
                    Margin = new Thickness(4, 0, 0, 0),
                    IsDefault = model == defaultButton,
                    IsCancel = model == cancel,
                };
                if (model == DialogButton.OK)
                {
                    wpfButton.Command = DialogCommands.Ok;
                    wpfButton.Loaded += (s, e) => wpfButton.CommandTarget = ContentTarget();
                }
                else
                {
                    wpfButton.Click += (s, e) => Close(DialogService.ToResult(model));
                }
                buttonPanel.Children.Add(wpfButton);
            }
        }

        private IInputElement ContentTarget()
        {
            return presenter.FindVisualChildren<FrameworkElement>().FirstOrDefault(e => e is IView) ?? (IInputElement)presenter;
        }

        private DialogResult ToCancelResult() => cancelButton.HasValue ? DialogService.ToResult(cancelButton.Value) : DialogResult.Cancel;

        private void Close(DialogResult result)
        {
            Result = result;
            Window.Close();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (closingConfirmed)
                return;
            foreach (var view in presenter.FindVisualChildren<FrameworkElement>().Where(v => v is IView).ToList())
            {
                var args = new WindowClosingEventArgs(WindowEvents.WindowClosingEvent, view, Result);
                view.RaiseEvent(args);
                if (args.Cancel)
                {
                    e.Cancel = true;
                    Result = ToCancelResult();
                    return;
                }
            }
            closingConfirmed = true;
        }
    }
}

namespace Melnotro.Infrastructure.Wpf.Windows
{
    using Melnotro.Infrastructure.Wpf.Dialogs;

    public delegate void WindowClosingEventHandler(object sender, WindowClosingEventArgs e);

    /// <summary>Tells a view that its window is about to close; setting Cancel keeps it open.</summary>
    public class WindowClosingEventArgs : RoutedEventArgs
    {
        public WindowClosingEventArgs(RoutedEvent routedEvent, object source, DialogResult result)
            : base(routedEvent, source)
        {
            Result = result;
        }

        /// <summary>A closing asked of the views by their window, with no result yet.</summary>
        public WindowClosingEventArgs()
            : this(WindowEvents.WindowClosingEvent, null, DialogResult.None)
        {
        }

        /// <summary>The result the window is closing with.</summary>
        public DialogResult Result { get; }

        public bool Cancel { get; set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            if (genericHandler is WindowClosingEventHandler handler)
                handler(genericTarget, this);
            else
                base.InvokeEventHandler(genericHandler, genericTarget);
        }
    }

    public static class WindowEvents
    {
        public static readonly RoutedEvent WindowClosingEvent = EventManager.RegisterRoutedEvent(
            "WindowClosing", RoutingStrategy.Bubble, typeof(WindowClosingEventHandler), typeof(WindowEvents));

        public static void AddWindowClosingHandler(DependencyObject element, WindowClosingEventHandler handler)
            => (element as UIElement)?.AddHandler(WindowClosingEvent, handler);

        public static void RemoveWindowClosingHandler(DependencyObject element, WindowClosingEventHandler handler)
            => (element as UIElement)?.RemoveHandler(WindowClosingEvent, handler);
    }

    /// <summary>The commands of dialog windows.</summary>
    public static class DialogCommands
    {
        public static RoutedUICommand Ok { get; } = new RoutedUICommand("OK", "Ok", typeof(DialogCommands));

        public static RoutedUICommand Cancel { get; } = new RoutedUICommand("Cancel", "Cancel", typeof(DialogCommands));
    }

    /// <summary>Passed as a command parameter to learn whether the command did its work.</summary>
    public class CommandExecutionResult
    {
        public bool Success { get; set; }

        /// <summary>Why the command failed; null when it did not fail with an exception.</summary>
        public Exception Error { get; set; }
    }
}
