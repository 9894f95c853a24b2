using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using Melnotro.Controls.Wpf.Documentation;
using Melnotro.Controls.Wpf.Extensions;

namespace Melnotro.Controls.Wpf
{
    /// <summary>Reports how long something took.</summary>
    public interface IPerformanceTracker
    {
        void Track(TimeSpan span);

        void Track(int milliseconds);
    }
}

namespace Melnotro.Controls.Wpf.Dialogs
{
    /// <summary>What a dialog shown by DialogContentPresenter looks like and when it may be accepted.</summary>
    public abstract class DialogModelBase : NotifyPropertyChangedBase
    {
        private string title;

        protected DialogModelBase(string title)
        {
            this.title = title;
        }

        public string Title
        {
            get => title;
            set => Set(ref title, value);
        }

        /// <summary>Registry key under which the window placement is kept; null keeps none.</summary>
        public virtual string SettingsKey => null;

        public virtual HelpKey HelpKey => null;

        public virtual double? DefaultWidth => null;

        public virtual double? DefaultHeight => null;

        /// <summary>Whether OK is enabled now; null means always.</summary>
        public virtual Func<bool> CanAcceptFunc => null;

        public virtual bool IsOkButtonDefault => true;

        /// <summary>Raised when the model asks its dialog to close as accepted.</summary>
        public event EventHandler AcceptRequested;

        protected virtual void OnDialogAcceptRequested()
        {
            AcceptRequested?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Shows a piece of UI as a modal dialog with OK and Cancel.</summary>
    public static class DialogContentPresenter
    {
        /// <summary>True when the dialog was accepted.</summary>
        public static bool Show(FrameworkElement content, string title, string settingsKey = null, double? width = null, double? height = null,
            bool canResize = true, HelpWindowDecorator helpDecorator = null, Func<bool> isValidationProc = null, bool showCancelButton = true,
            string okButtonText = null, string cancelButtonText = null, bool isOkButtonDefault = true,
            FrameworkElement additionalDialogContent = null, bool showAdditionalDialogSeparator = false, double? maxWidth = null, double? maxHeight = null)
        {
            var buttons = new[]
            {
                new DialogButtonViewModel { Title = okButtonText ?? "OK", Result = DialogResult.OK, IsDefault = isOkButtonDefault },
                new DialogButtonViewModel { Title = cancelButtonText ?? "Cancel", Result = DialogResult.Cancel, IsCancel = true },
            };
            var window = new DialogWindow(title, content, showCancelButton ? buttons : new[] { buttons[0] }, additionalDialogContent, showAdditionalDialogSeparator, isValidationProc);
            window.ResizeMode = canResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            if (width != null || height != null)
                window.SizeToContent = SizeToContent.Manual;
            if (width != null) window.Width = width.Value;
            if (height != null) window.Height = height.Value;
            if (maxWidth != null) window.MaxWidth = maxWidth.Value;
            if (maxHeight != null) window.MaxHeight = maxHeight.Value;
            helpDecorator?.ApplyTo(window);
            window.KeepRegistrySettings(settingsKey, height, width);
            if (isValidationProc != null)
                CommandManagerRequery(window, buttons[0], isValidationProc);
            return window.ShowModal(IntPtr.Zero) == DialogResult.OK;
        }

        /// <summary>Shows the content as the model describes; the model may also accept the dialog itself.</summary>
        public static bool Show(FrameworkElement content, DialogModelBase model, IPerformanceTracker performanceTracker = null)
        {
            var stopwatch = Stopwatch.StartNew();
            var ok = new DialogButtonViewModel { Title = "OK", Result = DialogResult.OK, IsDefault = model.IsOkButtonDefault };
            var cancel = new DialogButtonViewModel { Title = "Cancel", Result = DialogResult.Cancel, IsCancel = true };
            var window = new DialogWindow(model.Title, content, new[] { ok, cancel }, canAccept: model.CanAcceptFunc);
            window.SetBinding(System.Windows.Window.TitleProperty, new System.Windows.Data.Binding(nameof(DialogModelBase.Title)) { Source = model });
            if (model.HelpKey != null)
                new HelpWindowDecorator(model.HelpKey).ApplyTo(window);
            if (model.DefaultWidth != null || model.DefaultHeight != null)
                window.SizeToContent = SizeToContent.Manual;
            window.KeepRegistrySettings(model.SettingsKey, model.DefaultHeight, model.DefaultWidth);
            if (model.CanAcceptFunc != null)
                CommandManagerRequery(window, ok, model.CanAcceptFunc);
            if (performanceTracker != null)
                window.ContentRendered += (s, e) => performanceTracker.Track(stopwatch.Elapsed);
            EventHandler accept = (s, e) => window.Accept();
            model.AcceptRequested += accept;
            try
            {
                return window.ShowModal(IntPtr.Zero) == DialogResult.OK;
            }
            finally
            {
                model.AcceptRequested -= accept;
            }
        }

        /// <summary>Keeps the OK button enabled only while the check allows it.</summary>
        private static void CommandManagerRequery(System.Windows.Window window, DialogButtonViewModel ok, Func<bool> canAccept)
        {
            var timer = new DispatcherTimer(TimeSpan.FromMilliseconds(250), DispatcherPriority.Input, (s, e) => ok.IsEnabled = canAccept(), window.Dispatcher);
            ok.IsEnabled = canAccept();
            window.Closed += (s, e) => timer.Stop();
            timer.Start();
        }
    }
}
